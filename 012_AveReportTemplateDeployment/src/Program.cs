/*
 * Entry point: builds a ManagerTool from the command-line arguments, whose first holds the
 * settings XML, and runs it.
 */
using AveReportTemplateDeployment;
using System.Xml.XPath;

namespace AveReportTemplateDeployment
{
    public class Program
    {
        public static void Main(string[] args)
        {
            ManagerTool managerTool = new ManagerTool(args);
            managerTool.StartWork();
        }
    }
}
