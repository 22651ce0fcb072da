/*
 * Exposes GetEnviroment and GetConnectionInfo over a fixed chain of registry handlers built in the
 * private constructor, with requests entering at the SP2007 handler.
 */
namespace DorbeVex.RequestHandler
{
    public class RegistryHandlerContext:IHandlerContext
    {
        private static RegistryHandlerContext context = null;
        private Handler handler = new NullHandler();

        private RegistryHandlerContext()
        {
            // The chain order is SP2007, SP2010, SP2007x64, SP2010x64, ending in a NullHandler;
            // reordering the SetSuccessor calls reorders the chain.
            Handler sp2007 = new SP2007Handler();
            Handler sp2010 = new SP2010Handler();
            sp2007.SetSuccessor(sp2010);
            Handler sp2007x64 = new SP2007x64Handler();
            sp2010.SetSuccessor(sp2007x64);
            Handler sp2010x64 = new SP2010x64Handler(new NullHandler());
            sp2007x64.SetSuccessor(sp2010x64);
            handler = sp2007;
        }
        public static IHandlerContext GetInstance()
        {
            // context stays null in this class, so every call returns a newly built chain.
            if (context == null)
            {
                return new RegistryHandlerContext();
            }
            return context;
        }
        public FarmEnviroment GetEnviroment(Request request)
        {
            return handler.GetEnviroment(request);
        }
        public ConnectionInfo GetConnectionInfo(Request request)
        {
            return handler.GetConnectionInfo(request);
        }
    }
}
