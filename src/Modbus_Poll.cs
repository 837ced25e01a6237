/*
 * Talks Modbus RTU as master over one SerialPort, which every public method shares through the
 * sync lock. Each read or write builds a PDU: a function code, then big-endian words. Transact
 * adds the station byte and CRC, sends the frame, reads a reply of known length and checks its
 * CRC, station and function, retrying as often as the caller asks. The read helpers turn the
 * reply's register bytes into ushort, int or float arrays, two registers per 32-bit value, and the
 * write helpers do the reverse. A scan calls TryOpen, then TryReadFc3 probes, then TryClose:
 * TryOpen snapshots the port's settings and TryClose reopens from that snapshot, undoing the baud
 * and frame the probes set.
 */
using System;
using System.IO.Ports;

namespace SELDALIX
{
    /// <summary>
    /// Modbus RTU master on a serial port. Addresses go out unchanged, 32-bit values put the low
    /// word at the lower register. A failure returns false with a short text in modbusStatus and
    /// leaves the caller's outputs as they were; nothing throws to the caller.
    /// </summary>
    public class Modbus_Poll
    {
        public static Modbus_Poll modbus = new Modbus_Poll();

        // Index tables of the scan: baud code 0-4, frame code 0-5 (parity * 2 + stop bits).
        static readonly int[] scanBaudrates = { 9600, 19200, 38400, 57600, 115200 };
        /// <summary>
        /// Frame code 3, for example, gives Parity.Even with StopBits.Two. An index outside 0-4 or
        /// 0-5 throws inside TryReadFc3's try block and comes back as false with the exception
        /// text.
        /// </summary>
        static readonly Parity[] scanParity = { Parity.None, Parity.None, Parity.Even, Parity.Even, Parity.Odd, Parity.Odd };
        static readonly StopBits[] scanStopBits = { StopBits.One, StopBits.Two, StopBits.One, StopBits.Two, StopBits.One, StopBits.Two };

        // One lock around every transaction and Open/Close: the UI, the link check and the scan
        // share the port.
        readonly object sync = new object();
        /// <summary>
        /// Null whenever no port is open. ClosePort always sets it back to null, and OpenPort sets
        /// it only after Open succeeded.
        /// </summary>
        SerialPort port = null;
        /// <summary>
        /// Retries after the first attempt for ReadUInt16 and the writes, so maxTrial 2 means up to
        /// three transactions; it stays 0 until Open is called.
        /// </summary>
        int maxTrial = 0;
        // The port's settings before TryOpen (an unopened copy), or null when it was closed.
        SerialPort tryRestore = null;

        /// <summary>
        /// Text of the last failure, set through Fail, including failed opens and closes; a
        /// successful transaction clears it to an empty string.
        /// </summary>
        public string modbusStatus = "";

        /// <summary>
        /// When true a reply from another station is an error.
        /// </summary>
        public bool CheckStationID { get; set; } = true;

        /// <summary>
        /// True from TryOpen to TryClose, while a scan owns the port.
        /// </summary>
        public bool TryOpenNow { get; private set; }

        public bool Open(string portName, int baudRate, int dataBits, Parity parity, StopBits stopBits,
            int readTimeout, int writeTimeout, int maxTrial, bool rs485)
        {
            lock (sync)
            {
                // Any earlier port is closed first, so a failed open leaves no port at all rather
                // than the old one.
                ClosePort();
                // Stored even when the open below fails.
                this.maxTrial = maxTrial;
                return OpenPort(new SerialPort(portName, baudRate, parity, dataBits, stopBits)
                {
                    ReadTimeout = readTimeout,
                    WriteTimeout = writeTimeout
                });
            }
        }

        public bool Close()
        {
            lock (sync)
            {
                ClosePort();
                // Dropping the snapshot means a later TryClose will not reopen the port that Close
                // has just shut.
                tryRestore = null;
                TryOpenNow = false;
                return true;
            }
        }

        public bool IsOpen()
        {
            lock (sync)
            {
                return port != null && port.IsOpen;
            }
        }

        /// <summary>
        /// Takes the port for a scan: an open port of that name is used as it is, else the port is
        /// opened. TryClose gives back what was there before.
        /// </summary>
        public bool TryOpen(string portName)
        {
            lock (sync)
            {
                // The snapshot is an unopened copy taken before anything changes, so TryClose can
                // reopen with the original baud, frame and timeouts even when the scan reuses this
                // same port.
                tryRestore = port == null ? null : Copy(port);
                // Same name: the open port is kept and the probes change its settings in place;
                // TryClose still closes it and reopens it from the snapshot.
                if (port != null && port.PortName == portName)
                {
                    TryOpenNow = true;
                    return true;
                }
                ClosePort();
                // A SerialPort built from the name alone has the class defaults (9600 baud, no
                // parity, 8 data bits, one stop bit); TryReadFc3 sets baud, parity, stop bits and
                // timeout before each probe.
                TryOpenNow = OpenPort(new SerialPort(portName));
                // On failure the previous port is reopened at once, so a failed TryOpen leaves the
                // port as it was, apart from the status text.
                if (!TryOpenNow)
                    Restore();
                return TryOpenNow;
            }
        }

        public void TryClose()
        {
            lock (sync)
            {
                // Restore opens the snapshot as a new SerialPort object, so the scan's port is
                // released before that.
                ClosePort();
                Restore();
                TryOpenNow = false;
            }
        }

        public void SetReadTimeOut(int ms)
        {
            lock (sync)
            {
                // With no port this is ignored, and modbusStatus is not set.
                if (port != null)
                    port.ReadTimeout = ms;
            }
        }

        /// <summary>
        /// One scan probe with no retry: sets the port to the baud and frame of the indexes, then
        /// reads count registers and waits waitMs for the reply. The port stays so set.
        /// </summary>
        public bool TryReadFc3(int baudIndex, int waitMs, int frameIndex, byte station, ushort address, ushort count)
        {
            lock (sync)
            {
                if (port == null)
                    return Fail("Port closed");
                try
                {
                    // These settings stay on the port after the probe; only TryClose's restore
                    // undoes them.
                    port.BaudRate = scanBaudrates[baudIndex];
                    port.Parity = scanParity[frameIndex];
                    port.StopBits = scanStopBits[frameIndex];
                    port.ReadTimeout = waitMs;
                }
                catch (Exception ex)
                {
                    return Fail(ex.Message);
                }
                // Reply length for count registers is station, function, byte count, 2*count data
                // bytes and two CRC bytes, so count 10 gives 25 bytes. With one trial only, a
                // probe at a wrong baud costs a single waitMs.
                return Transact(station, ReadRequest(address, count), 5 + 2 * count, 1) != null;
            }
        }

        /// <summary>
        /// The link probe: one read with no retry.
        /// </summary>
        public bool SendFc3(byte station, ushort address, ushort count, ref ushort[] data)
        {
            return ReadRegisters(station, address, count, 1, ref data);
        }

        public bool ReadUInt16(byte station, ushort address, ushort count, ref ushort[] data)
        {
            return ReadRegisters(station, address, count, maxTrial + 1, ref data);
        }

        public bool ReadInt32(byte station, ushort address, ushort count, ref int[] data)
        {
            ushort[] regs = null;
            // Two registers per value: count 3 reads 6 registers starting at address.
            if (!ReadUInt16(station, address, (ushort)(count * 2), ref regs))
                return false;
            // The caller's array is reused when it is long enough; on the failure above it is left
            // untouched.
            if (data == null || data.Length < count)
                data = new int[count];
            for (int i = 0; i < count; i++)
                data[i] = regs[2 * i] | (regs[2 * i + 1] << 16);
            return true;
        }

        public bool ReadFloat(byte station, ushort address, ushort count, ref float[] data)
        {
            int[] raw = null;
            if (!ReadInt32(station, address, count, ref raw))
                return false;
            if (data == null || data.Length < count)
                data = new float[count];
            for (int i = 0; i < count; i++)
                data[i] = BitConverter.ToSingle(BitConverter.GetBytes(raw[i]), 0);
            return true;
        }

        public bool ReadSingleUInt16(byte station, ushort address, ref ushort value)
        {
            ushort[] data = null;
            if (!ReadUInt16(station, address, 1, ref data))
                return false;
            value = data[0];
            return true;
        }

        public bool ReadSingleFloat(byte station, ushort address, ref float value)
        {
            float[] data = null;
            if (!ReadFloat(station, address, 1, ref data))
                return false;
            value = data[0];
            return true;
        }

        /// <summary>
        /// Writes min(count, data.Length) registers with function 16.
        /// </summary>
        public bool WriteUInt16(byte station, ushort address, ushort count, ushort[] data)
        {
            // A data array shorter than count shortens the write, and the quantity and byte count
            // below follow n.
            int n = Math.Min(count, data.Length);
            // Layout: function 16, start address, register quantity, byte count, then the
            // registers big-endian. Two registers give a 10-byte PDU with byte count 4.
            byte[] pdu = new byte[6 + 2 * n];
            pdu[0] = 16;
            PutWord(pdu, 1, address);
            PutWord(pdu, 3, (ushort)n);
            pdu[5] = (byte)(2 * n);
            for (int i = 0; i < n; i++)
                PutWord(pdu, 6 + 2 * i, data[i]);
            return Write(station, pdu);
        }

        public bool WriteFloat(byte station, ushort address, ushort count, float[] data)
        {
            int n = Math.Min(count, data.Length);
            ushort[] regs = new ushort[2 * n];
            for (int i = 0; i < n; i++)
                SplitInt32(BitConverter.ToInt32(BitConverter.GetBytes(data[i]), 0), regs, 2 * i);
            return WriteUInt16(station, address, (ushort)regs.Length, regs);
        }

        /// <summary>
        /// Writes one register with function 6.
        /// </summary>
        public bool WriteSingleUInt16(byte station, ushort address, ushort value)
        {
            // Function 6, address, value; the slave's reply echoes these, which is the 8-byte
            // reply Write waits for.
            byte[] pdu = new byte[5];
            pdu[0] = 6;
            PutWord(pdu, 1, address);
            PutWord(pdu, 3, value);
            return Write(station, pdu);
        }

        public bool WriteSingleInt32(byte station, ushort address, int value)
        {
            ushort[] regs = new ushort[2];
            SplitInt32(value, regs, 0);
            return WriteUInt16(station, address, 2, regs);
        }

        public bool WriteSingleFloat(byte station, ushort address, float value)
        {
            return WriteFloat(station, address, 1, new float[] { value });
        }

        /// <summary>
        /// CRC-16 (Modbus) over the words' bytes, low byte first.
        /// </summary>
        public ushort CalcCRC(ushort[] data)
        {
            // Word 0x0103 goes in as bytes 0x03, 0x01.
            byte[] bytes = new byte[data.Length * 2];
            for (int i = 0; i < data.Length; i++)
            {
                bytes[2 * i] = (byte)data[i];
                bytes[2 * i + 1] = (byte)(data[i] >> 8);
            }
            return Crc16(bytes, bytes.Length);
        }

        static ushort Crc16(byte[] bytes, int length)
        {
            // Modbus CRC: start at 0xFFFF, shift right, and XOR with the reflected polynomial
            // 0xA001 whenever the bit shifted out is 1.
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= bytes[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        /// <summary>
        /// Holds sync only for the transaction; the decoding below uses the local reply. Data bytes
        /// start at offset 3, after station, function and byte count, and each register comes high
        /// byte first.
        /// </summary>
        bool ReadRegisters(byte station, ushort address, ushort count, int trials, ref ushort[] data)
        {
            byte[] reply;
            lock (sync)
            {
                reply = Transact(station, ReadRequest(address, count), 5 + 2 * count, trials);
            }
            if (reply == null)
                return false;
            if (data == null || data.Length < count)
                data = new ushort[count];
            for (int i = 0; i < count; i++)
                data[i] = (ushort)((reply[3 + 2 * i] << 8) | reply[4 + 2 * i]);
            return true;
        }

        bool Write(byte station, byte[] pdu)
        {
            lock (sync)
            {
                // 8 is the length of both write echoes: station, function, address, quantity or
                // value, and two CRC bytes.
                return Transact(station, pdu, 8, maxTrial + 1) != null;
            }
        }

        static byte[] ReadRequest(ushort address, ushort count)
        {
            byte[] pdu = new byte[5];
            pdu[0] = 3;
            PutWord(pdu, 1, address);
            PutWord(pdu, 3, count);
            return pdu;
        }

        /// <summary>
        /// Sends station + pdu + CRC and returns the whole reply of replyLength bytes, or null.
        /// A timeout, a bad CRC or another station's reply is tried again, up to trials times; an
        /// exception reply is not.
        /// </summary>
        byte[] Transact(byte station, byte[] pdu, int replyLength, int trials)
        {
            // Callers hold sync; this method does not lock by itself.
            if (port == null || !port.IsOpen)
            {
                Fail("Port closed");
                return null;
            }
            byte[] frame = new byte[pdu.Length + 3];
            frame[0] = station;
            Array.Copy(pdu, 0, frame, 1, pdu.Length);
            // The CRC covers station and PDU and goes on the wire low byte first, unlike the
            // big-endian register words.
            ushort crc = Crc16(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
            for (int trial = 0; trial < trials; trial++)
            {
                try
                {
                    // Drops bytes left over from an earlier late or partial reply, so they are not
                    // read as the start of this one.
                    port.DiscardInBuffer();
                    port.Write(frame, 0, frame.Length);
                    byte[] reply = new byte[replyLength];
                    // Only station and function are read first, because an exception reply
                    // (function with its high bit set) is 5 bytes long whatever replyLength is.
                    ReadExactly(reply, 0, 2);
                    bool exception = (reply[1] & 0x80) != 0;
                    int length = exception ? 5 : replyLength;
                    ReadExactly(reply, 2, length - 2);
                    // The received CRC is also low byte first.
                    if (Crc16(reply, length - 2) != (reply[length - 2] | (reply[length - 1] << 8)))
                        Fail("CRC error");
                    else if (CheckStationID && reply[0] != station)
                        Fail("Station error");
                    else if (exception)
                    {
                        // An exception reply is a real answer from the slave, so it ends the
                        // retries at once; the status carries the exception code.
                        Fail("Exception " + reply[2]);
                        return null;
                    }
                    else if (reply[1] != pdu[0])
                        Fail("Function error");
                    else
                    {
                        modbusStatus = "";
                        return reply;
                    }
                }
                catch (TimeoutException)
                {
                    // A timeout falls through to the next trial.
                    Fail("Timeout");
                }
                catch (Exception ex)
                {
                    // Any other exception ends at once without retry.
                    Fail(ex.Message);
                    return null;
                }
            }
            // All trials failed; modbusStatus holds the last trial's reason.
            return null;
        }

        void ReadExactly(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                // Read can return fewer bytes than asked, hence the loop. When no byte arrives
                // within ReadTimeout, Read throws TimeoutException, which Transact treats as a
                // retryable timeout.
                int n = port.Read(buffer, offset, count);
                offset += n;
                count -= n;
            }
        }

        bool OpenPort(SerialPort settings)
        {
            try
            {
                settings.Open();
                port = settings;
                return true;
            }
            catch (Exception ex)
            {
                // The failed SerialPort is disposed; when Restore called this, it is the snapshot,
                // which Restore then drops.
                settings.Dispose();
                return Fail(ex.Message);
            }
        }

        void ClosePort()
        {
            if (port == null)
                return;
            try
            {
                port.Close();
            }
            catch (Exception ex)
            {
                Fail(ex.Message);
            }
            // Cleared even when Close threw, so the next OpenPort starts from no port.
            port = null;
        }

        void Restore()
        {
            // Reopens with the snapshot's settings; if that fails the port stays closed and
            // modbusStatus has the reason.
            if (tryRestore != null)
                OpenPort(tryRestore);
            tryRestore = null;
        }

        static SerialPort Copy(SerialPort p)
        {
            // Only name, baud, parity, data bits, stop bits and the two timeouts carry over; every
            // other SerialPort setting comes back at its default.
            return new SerialPort(p.PortName, p.BaudRate, p.Parity, p.DataBits, p.StopBits)
            {
                ReadTimeout = p.ReadTimeout,
                WriteTimeout = p.WriteTimeout
            };
        }

        bool Fail(string status)
        {
            modbusStatus = status;
            return false;
        }

        static void PutWord(byte[] buffer, int offset, ushort value)
        {
            // Big-endian, as Modbus words go on the wire.
            buffer[offset] = (byte)(value >> 8);
            buffer[offset + 1] = (byte)value;
        }

        static void SplitInt32(int value, ushort[] regs, int offset)
        {
            // Low word at the lower register, matching how ReadInt32 and ReadFloat read.
            regs[offset] = (ushort)value;
            regs[offset + 1] = (ushort)(value >> 16);
        }
    }
}
