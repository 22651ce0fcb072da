/*
 * Wraps an event log plus a buffer for version log text.
 */
using System.Text;
using System.Diagnostics;

namespace AveAccountManager
{
	internal class AveServerEventLog
	{
		// Event log
		private EventLog mLog;
		private StringBuilder versionLog;
	}
}
