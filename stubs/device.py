#!/usr/bin/env python3
# Stand-in for the real measuring device: a plain Modbus RTU slave that holds the device's
# memory image and answers the program over a virtual serial line. It is not the device: it
# measures nothing, and of the mailbox commands it does only what the program reads back.
#
# Usage: python3 stubs/device.py [-v] PTY_PATH [MEMORY_FILE]
#   PTY_PATH     one end of a socat pty pair (raw); the program opens the other end
#   MEMORY_FILE  starting memory, default device.txt beside this script (format in that file)
#   -v           print each request and reply as hex on stderr
# Runs until killed; SIGTERM and SIGINT end it cleanly.
#
# Addresses are byte offsets: register k of a request at address A is bytes A+2k (low byte)
# and A+2k+1 (high byte) of the image; on the wire registers are big-endian as usual.
import math, os, select, signal, struct, sys, termios, tty

SIZE = 0x0800          # memory image size in bytes
GAP = 0.020            # quiet time that ends a partial frame
MAILBOX, VALUES = 0x0300, 0x0302
STATION = 0x0080
BLOCK = 0x01BC         # 90-byte menu configuration block
STATUS, TOTAL = 0x0500, 0x0476

mem = bytearray(SIZE)
verbose = False


# ---- memory image --------------------------------------------------------------------------
def u16(a): return mem[a] | mem[a + 1] << 8
def put16(a, v): mem[a:a + 2] = struct.pack('<H', v & 0xFFFF)
def getf(a): return struct.unpack_from('<f', mem, a)[0]
def putf(a, v):
    try:
        mem[a:a + 4] = struct.pack('<f', v)
    except OverflowError:    # beyond single precision: store an infinity
        mem[a:a + 4] = struct.pack('<f', math.copysign(math.inf, v))


def load(path):
    """Fill mem from the data file: 'ADDRESS TYPE VALUE...' lines, '#' comments."""
    packers = {'u8': '<B', 'u16': '<H', 'i16': '<h', 'u32': '<I', 'i32': '<i', 'float': '<f'}
    for no, line in enumerate(open(path, encoding='utf-8'), 1):
        line = line.split('#', 1)[0].strip()
        if not line:
            continue
        try:
            addr_s, typ, rest = (line.split(None, 2) + [''])[:3]
            addr = sum(int(p, 0) for p in addr_s.split('+'))
            if typ.startswith('string'):
                raw = rest.encode('latin-1')
                n = 2 * int(typ[6:])
                if len(raw) > n:
                    raise ValueError('string longer than %d characters' % n)
                data = raw.ljust(n, b'\0')
            elif typ == 'bytes':
                data = bytes(int(x, 16) for x in rest.split())
            elif typ in packers:
                fmt = packers[typ]
                conv = float if typ == 'float' else (lambda s: int(s, 0))
                data = b''.join(struct.pack(fmt, conv(x)) for x in rest.split())
            else:
                raise ValueError('unknown type ' + typ)
            if addr + len(data) > SIZE:
                raise ValueError('past the end of the image')
            mem[addr:addr + len(data)] = data
        except (ValueError, struct.error) as e:
            sys.exit('%s:%d: %s' % (path, no, e))


# ---- mailbox commands ----------------------------------------------------------------------
def set_bit(addr, bit, on):
    put16(addr, u16(addr) | bit if on else u16(addr) & ~bit)


def command():
    """Act on the command word at 0x0300 with its value words at 0x0302..."""
    cmd, v = u16(MAILBOX), u16(VALUES)
    blk = lambda off: mem[BLOCK + off]
    if cmd == 0xC001:      # readback: units and decimals of measures 1 and 2
        put16(VALUES, (blk(0x51) & 15) | (blk(0x53) & 15) << 4 |
              (blk(0x52) & 15) << 8 | (blk(0x54) & 15) << 12)
    elif cmd == 0xC010:    # store password and brightness into the block
        put16(BLOCK + 0x4E, v)
        mem[BLOCK + 0x55] = u16(VALUES + 2) & 0xFF
    elif cmd == 0xC011:    # readback: password, brightness
        put16(VALUES, u16(BLOCK + 0x4E))
        put16(VALUES + 2, blk(0x55))
    elif cmd == 0xAA83:    # readback: pipe area x profile factor, as a float
        putf(VALUES, getf(0x053C) * getf(0x0558))
    elif cmd == 0xC003:    # apply the block's serial settings
        put16(STATION, blk(0x49))
        put16(0x0082, blk(0x4A))
        put16(0x0084, blk(0x4B) * 2 + blk(0x4C))
    elif cmd in (0x0408, 0x0409) and v in (0, 1):   # compensation, interpolation
        set_bit(STATUS, 0x4000 if cmd == 0x0408 else 0x2000, v == 1)
    elif cmd == 0xAA86 and v in (0, 1):             # 0 = back-flow correction on = bit clear
        set_bit(STATUS, 0x0001, v == 1)
    elif cmd == 0x0B01:    # totalizers on/off
        bits = {35: (3, True), 32: (3, False), 1: (1, True), 0: (1, False),
                17: (2, True), 16: (2, False)}
        if v in bits:
            set_bit(TOTAL, *bits[v])
        else:
            return
    elif cmd == 0x0B02:    # totalizer unit: bits 2-5, or bits 6-9 when v & 0x40
        shift = 6 if v & 0x40 else 2
        put16(TOTAL, u16(TOTAL) & ~(0xF << shift) | (v & 0x3F & 0xF) << shift)
    elif cmd == 0x0407:    # automatic flow zero: offset = -(line 1 reading)
        putf(0x054C, -getf(0x0000))
    else:                  # unlock, backup/recall, calibration codes...: accepted, no effect
        return
    if verbose:
        print('   command %04X %04X done' % (cmd, v), file=sys.stderr)


# ---- Modbus RTU ----------------------------------------------------------------------------
def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def with_crc(body):
    return body + struct.pack('<H', crc16(body))


def frame_length(buf):
    """Length of the frame at the start of buf; None = need more bytes; -1 = unknown function
    (the frame ends at the next quiet gap)."""
    if len(buf) < 2:
        return None
    fc = buf[1]
    if fc in (3, 6):
        return 8
    if fc == 16:
        return 9 + buf[6] if len(buf) >= 7 else None
    return -1


def regs_get(addr, n):
    return b''.join(struct.pack('>H', u16(addr + 2 * k)) for k in range(n))


def regs_put(addr, data):
    for k in range(len(data) // 2):
        put16(addr + 2 * k, struct.unpack_from('>H', data, 2 * k)[0])


def answer(frame):
    """Reply to one CRC-checked frame for this station (bytes), or None."""
    st, fc = frame[0], frame[1]
    exc = lambda code: with_crc(bytes([st, fc | 0x80, code]))
    if fc not in (3, 6, 16):
        return exc(1)
    addr, n = struct.unpack_from('>HH', frame, 2)
    if fc == 6:
        if addr + 2 > SIZE:
            return exc(2)
        regs_put(addr, frame[4:6])
        if addr == MAILBOX:
            command()
        return with_crc(frame[:6])
    if fc == 3 and not 1 <= n <= 125 or fc == 16 and (not 1 <= n <= 123 or frame[6] != 2 * n):
        return exc(3)
    if addr + 2 * n > SIZE:
        return exc(2)
    if fc == 3:
        return with_crc(bytes([st, 3, 2 * n]) + regs_get(addr, n))
    regs_put(addr, frame[7:7 + 2 * n])
    if addr <= MAILBOX < addr + 2 * n:
        command()
    return with_crc(frame[:6])


def handle(fd, frame):
    """Check CRC and station; answer. Returns False on a bad CRC (caller resyncs)."""
    if len(frame) < 4 or crc16(frame[:-2]) != struct.unpack_from('<H', frame, len(frame) - 2)[0]:
        if verbose:
            print('<- %s  (bad CRC, ignored)' % frame.hex(' '), file=sys.stderr)
        return False
    if frame[0] != u16(STATION):
        if verbose:
            print('<- %s  (station %d, not mine)' % (frame.hex(' '), frame[0]), file=sys.stderr)
        return True
    if verbose:
        print('<- %s' % frame.hex(' '), file=sys.stderr)
    reply = answer(frame)
    if verbose:
        print('-> %s' % reply.hex(' '), file=sys.stderr)
    os.write(fd, reply)
    return True


def take(fd, buf, gap):
    """Answer every whole frame in buf; return what is left. At a quiet gap (gap=True) no more
    bytes are coming: a frame of unknown function ends there, and bytes that start no whole
    frame are dropped one by one to find the next frame start."""
    dropped = b''
    while buf:
        n = frame_length(buf)
        if n == -1 and gap:
            n = len(buf)
        if n is None or n < 0 or len(buf) < n:
            if not gap:
                break
            dropped, buf = dropped + buf[:1], buf[1:]
        elif handle(fd, buf[:n]):
            buf = buf[n:]
        else:
            buf = buf[1:]            # bad CRC: slide one byte to find the next frame start
    if dropped and verbose:
        print('<- %s  (incomplete, dropped)' % dropped.hex(' '), file=sys.stderr)
    return buf


def serve(fd):
    buf = b''
    while True:
        ready, _, _ = select.select([fd], [], [], GAP)
        if ready:
            try:
                data = os.read(fd, 512)
            except OSError:          # the pty pair is gone
                return
            if not data:
                return
            buf += data
        buf = take(fd, buf, not ready)


def main():
    global verbose
    args = sys.argv[1:]
    if '-v' in args:
        verbose = True
        args.remove('-v')
    if not 1 <= len(args) <= 2:
        sys.exit('usage: device.py [-v] PTY_PATH [MEMORY_FILE]')
    load(args[1] if len(args) > 1 else
         os.path.join(os.path.dirname(os.path.abspath(__file__)), 'device.txt'))
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    fd = os.open(args[0], os.O_RDWR | os.O_NOCTTY)
    try:
        tty.setraw(fd, termios.TCSANOW)      # raw, no echo (socat set it so too)
        if verbose:
            print('device: station %d on %s' % (u16(STATION), args[0]), file=sys.stderr)
        serve(fd)
    except KeyboardInterrupt:
        pass
    finally:
        os.close(fd)


if __name__ == '__main__':
    main()
