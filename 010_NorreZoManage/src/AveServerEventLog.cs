namespace NorreZo.CommonUtil
{
    /// <summary>
    /// The product's event log writer, as 009 has it.
    /// </summary>
    public class AveServerEventLog : GetUserGroup.AveServerEventLog
    {
        public AveServerEventLog(string logName) : base(logName)
        {
        }
    }
}
