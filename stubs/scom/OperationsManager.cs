// Stand-in for the SCOM SDK (System Center Operations Manager 2007), which needs a management server: the members 016 calls.
// A management group is a folder (SCOM_DATA, default "scom" in the working folder): <server>.entities lists the names of the
// server's bridge-agent managed entities, one per line (no such file: the server cannot be reached), and each event inserted on
// an entity is appended to <server>.events as one line: entity, publisher, event number, level, computer, user, time (UTC, ISO),
// message, data.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

namespace Microsoft.EnterpriseManagement
{
    public class ManagementGroup
    {
        internal readonly string Entities, Events;

        public ManagementGroup(string serverName)
        {
            string folder = Environment.GetEnvironmentVariable("SCOM_DATA") ?? "scom";
            Entities = Path.Combine(folder, serverName + ".entities");
            Events = Path.Combine(folder, serverName + ".events");
            if (!File.Exists(Entities)) throw new InvalidOperationException("The management server " + serverName + " cannot be reached.");
            ProductId = new Guid(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(serverName)));
        }

        public Guid ProductId { get; private set; }

        public void Reconnect() { }

        public MonitoringClass GetMonitoringClass(SystemMonitoringClass systemClass)
        {
            return new MonitoringClass(systemClass);
        }

        public ReadOnlyCollection<PartialMonitoringObject> GetPartialMonitoringObjects(MonitoringClass monitoringClass)
        {
            return File.ReadAllLines(Entities).Where(name => name.Trim().Length > 0)
                .Select(name => new PartialMonitoringObject(this, name.Trim())).ToList().AsReadOnly();
        }
    }
}

namespace Microsoft.EnterpriseManagement.Configuration
{
    public enum SystemMonitoringClass
    {
        BridgeAgentManagedEntity,
    }

    public class MonitoringClass
    {
        internal MonitoringClass(SystemMonitoringClass systemClass) { }
    }
}

namespace Microsoft.EnterpriseManagement.Monitoring
{
    public class PartialMonitoringObject
    {
        private readonly ManagementGroup group;

        internal PartialMonitoringObject(ManagementGroup group, string name)
        {
            this.group = group;
            Name = name;
        }

        public string Name { get; private set; }

        public void InsertCustomMonitoringEvent(CustomMonitoringEvent customEvent)
        {
            string line = string.Join("\t", Name, customEvent.PublisherName, customEvent.EventNumber, customEvent.LevelId, customEvent.LoggingComputer,
                customEvent.User, customEvent.TimeGenerated.ToString("s", CultureInfo.InvariantCulture), customEvent.Message.Message, customEvent.EventData);
            File.AppendAllText(group.Events, line.Replace("\r", " ").Replace("\n", " ") + Environment.NewLine);
        }
    }

    public class CustomMonitoringEvent
    {
        public CustomMonitoringEvent(string publisherName, int eventNumber)
        {
            PublisherName = publisherName;
            EventNumber = eventNumber;
        }

        public string PublisherName { get; private set; }
        public int EventNumber { get; private set; }
        public CustomMonitoringEventMessage Message { get; set; }
        public string LoggingComputer { get; set; }
        public string EventData { get; set; }
        public string User { get; set; }
        public DateTime TimeGenerated { get; set; }
        public int LevelId { get; set; }
    }

    public class CustomMonitoringEventMessage
    {
        public CustomMonitoringEventMessage(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
