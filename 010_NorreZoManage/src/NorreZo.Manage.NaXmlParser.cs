using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace NorreZo.Manage
{
    /// <summary>
    /// Class which parses the response xml.
    /// </summary>
    internal class NaXmlParser
    {
        //current element
        private NaElement CurrentElem;

        private StringBuilder CurrentToken;
        private Stack ElementStack;

        //root element
        private NaElement RootElem;

        /// <summary>
        /// Non-generic Stack: items pop in reverse push order and need casting back.
        /// </summary>
        private Stack Tokens;
    }

}
