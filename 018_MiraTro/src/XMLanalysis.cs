/*
 * Turns the report parameter XML from Main's first argument into a SiteUsageDto. Only direct
 * children of the root are examined: format and language are copied as text, and the children of
 * siteUsageReportParameters set the period, the unit and the top-N counts. Element names are
 * matched case-sensitively, unknown elements are ignored, absent ones leave the DTO's defaults,
 * and a repeated element overwrites the earlier value.
 */
using System;
using System.Xml;
using MiraTro.dtos;

namespace MiraTro
{
    class XMLanalysis
    {
        /// <summary>
        /// 解析site usage报表xml
        /// </summary>
        /// <param name="xml">xml</param>
        /// <returns>DTO</returns>
        public static MiraTro.dtos.SiteUsageDto analysisSiteUsage(string xml)
        {
            // A null input is logged and yields null, which makes Main skip the export.
            if (xml == null) {
                LogHelper.LogToFile(LogSeverity.Warn,"XMLanalysis.analysisSiteUsage","XML is null");
                return null;
            }
            MiraTro.dtos.SiteUsageDto sud = new MiraTro.dtos.SiteUsageDto();
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities referenced by the input are not
            // fetched.
            doc.XmlResolver = null;
            // Malformed XML throws XmlException, which is not caught here or in Main.
            doc.LoadXml(xml);
            XmlElement root = doc.DocumentElement;
            XmlNodeList rootList = root.ChildNodes;
            // Element order does not matter, since each branch assigns by name.
            foreach (XmlNode rootChild in rootList)
            {
                if (rootChild.Name.Equals("format"))
                {
                    sud.Format = rootChild.InnerText;
                }
                else if(rootChild.Name.Equals("language"))
                {
                    sud.Language = rootChild.InnerText;
                }
                else if(rootChild.Name.Equals("siteUsageReportParameters"))
                {
                    XmlNodeList childList = rootChild.ChildNodes;
                    foreach (XmlNode child in childList)
                    {
                        if (child.Name.Equals("days"))
                        {
                            // Counts go through Convert.ToInt32: 30 becomes 30, while text such as
                            // ten throws FormatException and aborts parsing.
                            sud.Days = Convert.ToInt32(child.InnerText);
                        }
                        else if (child.Name.Equals("itemsAll"))
                        {
                            sud.ItemsAll = Convert.ToInt32(child.InnerText);
                        }
                        else if (child.Name.Equals("itemsLast"))
                        {
                            sud.ItemsLast = Convert.ToInt32(child.InnerText);
                        }
                        else if (child.Name.Equals("listsAll"))
                        {
                            sud.ListsAll = Convert.ToInt32(child.InnerText);
                        }
                        else if (child.Name.Equals("listsLast"))
                        {
                            sud.ListsLast = Convert.ToInt32(child.InnerText);
                        }
                        else if (child.Name.Equals("pagesAll"))
                        {
                            sud.PagesAll = Convert.ToInt32(child.InnerText);
                        }
                        else if (child.Name.Equals("pagesLast"))
                        {
                            sud.PagesLast = Convert.ToInt32(child.InnerText);
                        }
                        else if (child.Name.Equals("sitesAll"))
                        {
                            sud.SitesAll = Convert.ToInt32(child.InnerText);
                        }
                        else if (child.Name.Equals("sitesLast"))
                        {
                            sud.SitesLast = Convert.ToInt32(child.InnerText);
                        }
                        else if (child.Name.Equals("unit"))
                        {
                            // Unit stays raw text and appears both in CSV section titles and as
                            // the unit report parameter.
                            sud.Unit = child.InnerText;
                        }
                        else if (child.Name.Equals("usersAll"))
                        {
                            sud.UsersAll = Convert.ToInt32(child.InnerText);
                        }
                        else if (child.Name.Equals("usersLast"))
                        {
                            sud.UsersLast = Convert.ToInt32(child.InnerText);
                        }
                    }
                }
            }

            // Returned even when none of the expected elements were present.
            return sud;
        }
    }
}
