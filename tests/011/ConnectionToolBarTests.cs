/*
 * Connects the connection toolbar to a local RtrdbStandIn server on its port and checks that the
 * Connected event hands over a live connection. The test also checks that the port shows in the
 * toolbar's combo box and that queries reach the seeded data.
 */
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.DbFileLoader;
using Tests.Stubs;
using Xunit;

namespace Tests.DbFileLoader
{
    public class ConnectionToolBarTests
    {
        [Fact]
        public void ConnectOpensTheDatabaseAndRaisesConnected()
        {
            using (var standIn = new RtrdbStandIn())
            using (var form = new Form())
            {
                var toolBar = new ConnectionToolBar();
                // Login is switched off before Connect is called.
                toolBar.RequireLogin = false;
                form.Controls.Add(toolBar);
                form.Show();
                RtrdbConnection connected = null;
                // The handler keeps the connection from the event args, so null afterwards means
                // Connected was never raised.
                toolBar.Connected += (s, e) => connected = e.DbConnection;

                toolBar.Connect("127.0.0.1", standIn.Port);

                Assert.NotNull(connected);
                Assert.True(connected.IsConnected);
                Assert.Equal(standIn.Port.ToString(), toolBar.DbPortComboBox.Text);
                // The seeded data holds exactly one method row, so the count shows the query
                // reached that database.
                Assert.Equal(1, connected.ExecuteScalar("select count(*) from method"));
                form.Close();
            }
        }
    }
}
