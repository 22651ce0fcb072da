using System;

namespace SylaRa
{
    internal struct RIEnv
    {
        #region Blob communication port
        public Boolean HasBlobCom;
        #endregion
        public Boolean Is64BitSystem;
        public Boolean HasSP2010;
        public Boolean HasMoss2007;
        public Boolean HasShare2003;
        public Boolean HasSql2005;
        public Boolean HasSql2000;

        public Boolean HasNorrezoClient;

        public Boolean HasError;

        /// <summary>
        /// HasNorrezoClient and HasError are left out of the text.
        /// </summary>
        public override string ToString()
        {
            return "HasBlobCom : " + HasBlobCom + 
                "\nIs64BitSystem : " + Is64BitSystem + 
                "\nHasSP2010 : " + HasSP2010 + 
                "\nHasMoss2007 : " + HasMoss2007 + 
                "\nHasShare2003 : " + HasShare2003 +
                "\nHasSql2005 : " + HasSql2005 + 
                "\nHasSql2000 : " + HasSql2000;
        }
    }
}
