/*
 * Lists each network adapter as name, description, type and status text, read once when the
 * control is created.
 */
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Controls;

namespace NLClientApp.Networks
{
	public class NetworksCtrl : ListBox
	{
		public NetworksCtrl()
		{
			ItemsSource = NetworkInterface.GetAllNetworkInterfaces().Select(x => $"{x.Name}: {x.Description}, {x.NetworkInterfaceType}, {x.OperationalStatus}").ToList();
		}
	}
}
