using System.Collections;
using System.Collections.Generic;

namespace NorreZo.Manage
{
    /// <summary>
    /// Class which implements methods to build request and 
    /// process the response from NetApp filer.
    /// </summary>
    public class NaElement
    {

        private Hashtable Attrs;
        /// <summary>
        /// Children keep insertion order; Hashtable attributes carry no defined order.
        /// </summary>
        private List<NaElement> Children;
        private string Content;
        private string Name;
        
    }
}
