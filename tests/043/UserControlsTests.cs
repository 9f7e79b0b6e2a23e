using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.PresentationLogic.UserControls;
using Xunit;

namespace Tests.UserControls
{
    /// <summary>
    /// The non-visual logic of 043's pages, run without WPF: how a channel entered in the add
    /// hardware dialog becomes the model's channel data, and how the StatMon page reads the times
    /// of a result's binary block.
    /// </summary>
    public class UserControlsTests
    {
        [Fact]
        public void AddedChannelGetsTheModelsIoTypeAndItsAddress()
        {
            var adh = new SystemHardwareIoData { Type = SystemHardwareIoTypeEnum.AdhOptichrom, HardwareId = "ADH-1", Loop = 2, Unit = 3, Slot = 4, Channel = 5 };
            var saved = new SystemHardwareIoSpecialData();
            SystemHardwareIoData.PrepareForSavingIoData(adh, saved, null);
            Assert.Equal(IoType.AdhOptichrom, saved.Type);
            Assert.Equal("ADH-1", saved.HardwareId);
            Assert.Equal(new[] { 2, 3, 4, 5 }, new[] { saved.Loop, saved.Unit, saved.Slot, saved.Channel });

            var sne = new SystemHardwareIoData { Type = SystemHardwareIoTypeEnum.LocalSne, HardwareId = "SNE-7", ModuleId = "12", Channel = 3, Loop = 9 };
            saved = new SystemHardwareIoSpecialData();
            SystemHardwareIoData.PrepareForSavingIoData(sne, saved, null);
            Assert.Equal(IoType.LocalSne, saved.Type);
            Assert.Equal("12", saved.ModuleId);
            Assert.Equal(3, saved.Channel);
            Assert.Equal(0, saved.Loop);

            var can = new SystemHardwareIoData { Type = SystemHardwareIoTypeEnum.LocalCan, HardwareId = "CAN-2" };
            saved = new SystemHardwareIoSpecialData();
            SystemHardwareIoData.PrepareForSavingIoData(can, saved, null);
            Assert.Equal(IoType.LocalCan, saved.Type);
        }

        [Fact]
        public void StatMonTimesAreMinutesAndMicrosecondsBigEndian()
        {
            // 2024-05-06 07:08:09.5 counted as the database does: minutes since 0001-01-01 and
            // microseconds of the minute, two days later than the calendar (after 1752).
            var time = new DateTime(2024, 5, 6, 7, 8, 9, 500);
            long ticks = time.Ticks + 1728000000000L;
            uint minutes = (uint)(ticks / 600000000L);
            uint micro = (uint)((ticks % 600000000L) / 10);
            byte[] block =
            {
                (byte)(minutes >> 24), (byte)(minutes >> 16), (byte)(minutes >> 8), (byte)minutes,
                (byte)(micro >> 24), (byte)(micro >> 16), (byte)(micro >> 8), (byte)micro
            };
            Assert.Equal(time, PolyConversion.ConvToDateTimeTicks(block));

            // Before the calendar change no days are taken off.
            var early = new DateTime(1700, 1, 1);
            minutes = (uint)(early.Ticks / 600000000L);
            block = new byte[] { (byte)(minutes >> 24), (byte)(minutes >> 16), (byte)(minutes >> 8), (byte)minutes, 0, 0, 0, 0 };
            Assert.Equal(early, PolyConversion.ConvToDateTimeTicks(block));
        }
    }
}
