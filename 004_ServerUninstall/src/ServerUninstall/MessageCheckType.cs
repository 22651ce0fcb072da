namespace ServerUninstall
{
    /// <summary>
    /// 控制当前的网站采用哪种通知方式，这里包含两种通知方式，一种为默认方式，即Upload，自动以文件为数据源，我们将这种模式称之为默认模式，
    /// 另外一种为媒体库模式，我们将这种模式称之为媒体库模式。
    /// </summary>
    public enum MessageCheckType
    {
        /// <summary>
        /// 以Upload为数据源的模式
        /// </summary>
        Default = 0,
        /// <summary>
        /// 以媒体库为数据源的模式
        /// </summary>
        Media = 1
    }
}
