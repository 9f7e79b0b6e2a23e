using System.Diagnostics;
using System.Net;

namespace Siemens.MelveTra.GC.Upgrade
{
    public class ElevatedUpgradeContext
    {
        public static void RunSneRoutingImpl(string ipaddress)
        {
            // Remove previously defined route
            Process removeRoute = new Process();
            removeRoute.StartInfo.UseShellExecute = false;
            removeRoute.StartInfo.FileName = "route";
            removeRoute.StartInfo.Arguments = "delete 192.168.144.0";
            removeRoute.StartInfo.RedirectStandardOutput = true;
            removeRoute.StartInfo.StandardOutputEncoding = System.Text.Encoding.ASCII;
            removeRoute.Start();
            // Reading output to the end before WaitForExit stops a full redirected pipe from
            // blocking the child.
            removeRoute.StandardOutput.ReadToEnd();
            removeRoute.WaitForExit();

            IPAddress gateway;
            // An unparseable address returns after the delete and leaves no route.
            if (!IPAddress.TryParse(ipaddress, out gateway))
                return;

            // Add new route
            Process addRoute = new Process();
            addRoute.StartInfo.UseShellExecute = false;
            addRoute.StartInfo.FileName = "route";
            addRoute.StartInfo.Arguments = "add 192.168.144.0 " + gateway.ToString() + " mask 255.255.255.0";
            addRoute.StartInfo.RedirectStandardOutput = true;
            addRoute.StartInfo.StandardOutputEncoding = System.Text.Encoding.ASCII;
            // The method returns once the add starts, without waiting for it to exit.
            addRoute.Start();
        }
    }
}
