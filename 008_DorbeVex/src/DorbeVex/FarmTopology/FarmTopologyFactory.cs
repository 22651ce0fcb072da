/*
 * Picks the topology worker for a request. The handler context given at construction reports the
 * request's environment, and SP2007 or SP2010 gets a worker built from that same request.
 */
using DorbeVex.RequestHandler;
using System;

namespace DorbeVex.FarmTopology
{
    /// <summary>
    /// use Factory pattern to create SP2007 or SP2010 worker
    /// </summary>
    public class FarmTopologyFactory
    {
        IHandlerContext handlerContext;
        public FarmTopologyFactory(IHandlerContext handlerContext)
        {
            this.handlerContext = handlerContext;
        }

        public FarmTopology CreateFarmTopology(Request request)
        {
            FarmEnviroment etype = handlerContext.GetEnviroment(request);
            switch (etype)
            {
                case FarmEnviroment.SP2007:
                    return new SP2007FarmTopology(request);
                case FarmEnviroment.SP2010:
                    return new SP2010FarmTopology(request);
                default:
                    // Any other enum value ends the call with a general Exception that names the
                    // value, so no worker is returned.
                    throw new Exception(string.Format("No such enviroment : {0}.", etype));
            }
        }
    }
}
