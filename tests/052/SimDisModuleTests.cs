/*
 * Checks three behaviours of the SimDis module. Initialising it without a licence leaves nothing
 * registered in a Unity container, and ServiceManager reports no licence and hands out no service.
 * The renumber dialog keeps a start ID of 150 once its numeric box checks its text. An enum radio
 * group holds one control per enum member after its window handle is built again.
 */
using Common;
using Unity;
using Xunit;

namespace Tests.SimDisModule
{
    /// <summary>
    /// SimDis is loaded only with its licence (010 ServiceManager, 052 SimDisModule); the licence
    /// stand-in always refuses.
    /// </summary>
    public class SimDisModuleTests
    {
        [Fact]
        public void WithoutLicenceTheServiceIsNeitherRegisteredNorHandedOut()
        {
            var container = new UnityContainer();
            // Initialize runs the module's registration step against this fresh container, so
            // anything registered afterwards came from it.
            new Siemens.MelveTra.GC.SimDisModule.SimDisModule(container).Initialize();

            Assert.False(container.IsRegistered<ISimDisService>());
            Assert.False(ServiceManager.IsSimDisLicensed);
            Assert.Null(ServiceManager.GetSimDisService());
        }

        [Fact]
        public void RenumberDialogKeepsAStartIdAboveOneHundred()
        {
            // The third argument, 150, is the start ID the test expects back from both the box and
            // StartId.
            using (var dlg = new Siemens.MelveTra.GC.SimDisModule.RenumberIdDlg("Renumber", 1, 150))
            {
                dlg.Show();
                // The box is a private field, so reflection is the only way to reach it.
                var box = (System.Windows.Forms.NumericUpDown)typeof(Siemens.MelveTra.GC.SimDisModule.RenumberIdDlg)
                    .GetField("_txtStartId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dlg);
                // as when the box is left: its text is parsed against Minimum/Maximum
                typeof(System.Windows.Forms.NumericUpDown).GetMethod("ValidateEditText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, null);
                // ValidateEditText clamps the parsed text to Minimum and Maximum, so a Maximum
                // below 150 would fail here.
                Assert.Equal(150m, box.Value);
                Assert.Equal(150, dlg.StartId);
            }
        }

        /// <summary>
        /// This subclass only exposes the protected RecreateHandle to the test.
        /// </summary>
        private class RadioGroup : Siemens.MelveTra.GC.SimDisModule.EnumRadioGroup<System.DayOfWeek>
        {
            public void Recreate() { RecreateHandle(); }
        }

        [Fact]
        public void RadioGroupShowsEachMemberOnceAfterItsHandleIsRecreated()
        {
            using (var form = new System.Windows.Forms.Form())
            {
                var group = new RadioGroup();
                form.Controls.Add(group);
                form.Show();
                // RecreateHandle destroys the native window and builds it again. The count below
                // catches buttons added a second time.
                group.Recreate();
                // DayOfWeek has seven members, so seven controls means exactly one per member.
                Assert.Equal(7, group.Controls.Count);
            }
        }
    }
}
