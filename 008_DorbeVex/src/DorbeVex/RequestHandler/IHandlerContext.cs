namespace DorbeVex.RequestHandler
{
    /// <summary>
    /// The SharePoint environment type.
    /// </summary>
    public enum FarmEnviroment
    {
        /// <summary>
        /// None is the zero value, so an unset FarmEnviroment means no SharePoint found.
        /// </summary>
        None = 0,
        SP2007 = 1,
        SP2010 = 2
    }

    /// <summary>
    /// Interface for getting farm type and connection information.
    /// </summary>
    public interface IHandlerContext
    {
        FarmEnviroment GetEnviroment(Request request);

        ConnectionInfo GetConnectionInfo(Request request);
    }
}
