/*
 * Exercises Modbus_Poll directly against the stub device and the spare serial port. It checks the
 * register byte order, 32-bit word order, exception replies, timeouts, station checks, the TryOpen
 * and TryClose probe pair, and CalcCRC. The constructor opens the host port before every test, so
 * each test starts connected. Tests that need silence or a hand-made reply reopen the instance on
 * the spare port instead.
 */
using System.IO;
using System.IO.Ports;
using System.Threading;
using Xunit;

namespace SELDALIX.Tests
{
    [Collection("device")]
    public class ModbusPollTests
    {
        readonly DeviceFixture device;
        Modbus_Poll modbus => Modbus_Poll.modbus;

        public ModbusPollTests(DeviceFixture device)
        {
            this.device = device;
            // The host port is opened before each test, so tests that reopen on the spare port
            // leave it for the next constructor to reopen.
            device.OpenHost();
        }

        [Fact]
        public void Reads_take_two_characters_a_register_low_byte_first()
        {
            // stubs/device.txt: model "SLX-100" at 0x0040, station 1 at 0x0080
            ushort[] words = new ushort[2];
            Assert.True(modbus.ReadUInt16(1, 0x0040, 2, ref words));
            // Each register holds two characters with the first in its low byte: "SL" reads as 'S'
            // | 'L' << 8.
            Assert.Equal(new ushort[] { 'S' | 'L' << 8, 'X' | '-' << 8 }, words);
            ushort station = 0;
            Assert.True(modbus.ReadSingleUInt16(1, 0x0080, ref station));
            Assert.Equal(1, station);
        }

        [Fact]
        public void Writes_land_on_the_bytes_of_their_address()
        {
            // A count above the array's length writes only the array.
            Assert.True(modbus.WriteUInt16(1, 0x0700, 80, new ushort[] { 0x1234, 0x5678 }));
            // This write lands just past the four bytes written above, at 0x0704.
            Assert.True(modbus.WriteSingleUInt16(1, 0x0704, 0x9ABC));
            ushort[] words = new ushort[3];
            // Bytes 34 12 78 56 BC 9A; a read at the odd address 0x0701 straddles them.
            Assert.True(modbus.ReadUInt16(1, 0x0701, 2, ref words));
            // 0x7812 pairs the high byte of 0x1234 with the low byte of 0x5678. The third word
            // stays 0 because only two registers were read.
            Assert.Equal(new ushort[] { 0x7812, 0xBC56, 0 }, words);
            Assert.True(modbus.ReadUInt16(1, 0x0706, 1, ref words));
            // Nothing was written at 0x0706, so the register reads 0.
            Assert.Equal(0, words[0]);
        }

        [Fact]
        public void Thirty_two_bit_values_put_the_low_word_first()
        {
            Assert.True(modbus.WriteSingleInt32(1, 0x0710, 0x11223344));
            Assert.True(modbus.WriteSingleFloat(1, 0x0714, -2.5f));
            Assert.True(modbus.WriteFloat(1, 0x0718, 2, new[] { float.NaN, 7.75f }));
            ushort[] words = new ushort[4];
            Assert.True(modbus.ReadUInt16(1, 0x0710, 4, ref words));
            // 0x11223344 is stored as 0x3344 then 0x1122. -2.5f is the IEEE 754 single 0xC0200000,
            // which is stored as 0x0000 then 0xC020.
            Assert.Equal(new ushort[] { 0x3344, 0x1122, 0x0000, 0xC020 }, words);
            int[] ints = new int[1];
            Assert.True(modbus.ReadInt32(1, 0x0710, 1, ref ints));
            Assert.Equal(0x11223344, ints[0]);
            float single = 0;
            Assert.True(modbus.ReadSingleFloat(1, 0x0714, ref single));
            Assert.Equal(-2.5f, single);
            float[] floats = new float[2];
            Assert.True(modbus.ReadFloat(1, 0x0718, 2, ref floats));
            // NaN survives the round trip, which the interpolation table relies on to mark unused
            // slots.
            Assert.True(float.IsNaN(floats[0]));
            Assert.Equal(7.75f, floats[1]);
        }

        [Fact]
        public void An_exception_reply_fails_and_leaves_the_output()
        {
            ushort[] data = { 7 };
            // The stub answers with exception code 2, which Modbus defines as illegal data
            // address. The call fails and data keeps its 7.
            Assert.False(modbus.ReadUInt16(1, 0x07FE, 4, ref data));
            Assert.Equal("Exception 2", modbus.modbusStatus);
            Assert.Equal(7, data[0]);
        }

        [Fact]
        public void No_reply_times_out()
        {
            Assert.True(modbus.Open(device.SparePort, 9600, 8, Parity.None, StopBits.One, 100, 100, 1, true));
            ushort value = 5;
            // Nothing serves the spare port in this test, so the read waits out the timeout and
            // value keeps its 5.
            Assert.False(modbus.ReadSingleUInt16(1, 0x0080, ref value));
            Assert.Equal("Timeout", modbus.modbusStatus);
            Assert.Equal(5, value);
        }

        [Fact]
        public void A_reply_from_another_station_counts_only_without_CheckStationID()
        {
            Assert.True(modbus.Open(device.SparePort, 9600, 8, Parity.None, StopBits.One, 300, 300, 0, true));
            // The peer on the far end answers two reads of one register as station 2.
            Thread peer = new Thread(() =>
            {
                // The far end of the spare port plays the device and answers whatever request
                // arrives.
                using (FileStream far = new FileStream(device.SpareFarEnd, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
                {
                    for (int i = 0; i < 2; i++)
                    {
                        byte[] request = new byte[8];
                        // The loop keeps reading until all eight bytes of the request have
                        // arrived.
                        for (int n = 0; n < 8; n += far.Read(request, n, 8 - n)) { }
                        // The reply reads: station 2, function 3, two data bytes holding 0x1234,
                        // then the two bytes in the CRC position.
                        byte[] reply = { 2, 3, 2, 0x12, 0x34, 0xF1, 0x33 };
                        far.Write(reply, 0, reply.Length);
                        far.Flush();
                    }
                }
            }) { IsBackground = true };
            peer.Start();
            ushort value = 0;
            modbus.CheckStationID = true;
            Assert.False(modbus.ReadSingleUInt16(1, 0x0080, ref value));
            // With the check on, a reply from station 2 to a request sent to station 1 is
            // rejected.
            Assert.Equal("Station error", modbus.modbusStatus);
            modbus.CheckStationID = false;
            Assert.True(modbus.ReadSingleUInt16(1, 0x0080, ref value));
            Assert.Equal(0x1234, value);
        }

        [Fact]
        public void TryOpen_reuses_an_open_port_and_TryClose_leaves_it_as_it_was()
        {
            // The host port is already open from the constructor, so TryOpen reuses it.
            Assert.True(modbus.TryOpen(device.HostPort));
            Assert.True(modbus.TryOpenNow);
            // A probe at 115200 baud, None-8Bit-2Stop; the scan address 0x0400.
            Assert.True(modbus.TryReadFc3(4, 50, 1, 1, 0x0400, 1));
            // This probe, with other settings, is refused on the same port.
            Assert.False(modbus.TryReadFc3(0, 50, 0, 9, 0x0400, 1));
            modbus.TryClose();
            Assert.False(modbus.TryOpenNow);
            // TryClose leaves the port open because TryOpen did not open it.
            Assert.True(modbus.IsOpen());
            ushort station = 0;
            Assert.True(modbus.ReadSingleUInt16(1, 0x0080, ref station));

            Assert.True(modbus.Close());
            // After Close, TryOpen opens the port itself, so the TryClose that follows closes it.
            Assert.True(modbus.TryOpen(device.HostPort));
            modbus.TryClose();
            Assert.False(modbus.IsOpen());
            // A path that does not exist fails to open and leaves TryOpenNow false.
            Assert.False(modbus.TryOpen(Path.Combine(device.Dir, "absent")));
            Assert.False(modbus.TryOpenNow);
        }

        [Fact]
        public void CalcCRC_is_the_Modbus_CRC_of_the_bytes_low_byte_first()
        {
            // The frame 01 03 00 00 00 01 carries the CRC 84 0A.
            Assert.Equal(0x0A84, modbus.CalcCRC(new ushort[] { 0x0301, 0x0000, 0x0100 }));
        }
    }
}
