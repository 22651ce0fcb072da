using System.Windows.Forms;

namespace ServerUninstall
{
    /// <summary>
    /// SSL加密方式
    /// </summary>
    public enum SSLSocketMode
    {

        /// <summary>
        /// 非SSL加密
        /// </summary>
        NoneSocket = 0,
        /// <summary>
        /// 默认加密方式
        /// </summary>
        DefaultSocket = 1,
        /// <summary>
        /// DocAve生成加密方式
        /// </summary>
        NorreZoSSL = 2,
        /// <summary>
        /// 用户自己生成加密方式
        /// </summary>
        UserSSL = 3,
        /// <summary>
        /// 未知加密方式
        /// </summary>
        UnknownSocket = 4

    }



}
