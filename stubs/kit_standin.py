#!/usr/bin/env python3
"""Kit stand-in: a plain stand-in for the e-paper display kit board, which these machines lack.

It opens a pseudo-terminal in raw mode, links it as the /dev/ttyUSB name given, and answers the
tool's frame protocol: B3, LEN, ADDR low, ADDR high, CMD, payload..., XOR of all bytes before it.
It prints one line for each frame it receives, writes what each Show shows to a PBM file of the
panel's size (white where a bit is 1) and prints that file's name.

    python3 stubs/kit_standin.py /dev/ttyUSB0 [--kit 1] [--temperature 25] [--board 1] [--firmware 1.23] [--out DIR] [--silent]
"""
import argparse
import os
import pty
import select
import signal
import sys
import tty

PANELS = {0: (128, 96), 1: (200, 96), 2: (264, 176), 3: (400, 300)}
NAMES = {0x10: "Kit_ID", 0x11: "Temperature", 0x12: "EPD_Board", 0x1F: "FW_Ver",
         0x20: "Clear_Image", 0x21: "Load_Image", 0x22: "ShowImage",
         0x30: "Clear_ASCII", 0x31: "Load_ASCII", 0x32: "Show_ASCII",
         0x40: "Clear_Custom", 0x41: "Load_Custom", 0x42: "Show_Custom", 0x43: "Show_Custom_Index",
         0x50: "Clear_Slide", 0x51: "Load_Slide", 0x52: "Show_Slide", 0x53: "Slide_On", 0x54: "Slide_Off",
         0x60: "Reload", 0x61: "Clean_All_Flash", 0x62: "LED"}


def frame(cmd, payload=b""):
    data = bytes([0xB3, len(payload) + 6, 0, 0, cmd]) + payload
    crc = 0
    for b in data:
        crc ^= b
    return data + bytes([crc])


def image_info(payload):
    """ImageInfo_t: PanelType (byte), ImageTotalCount (short), ImageIndex (byte)."""
    return payload[0], int.from_bytes(payload[1:3], "little", signed=True), payload[3]


class Kit:
    def __init__(self, args):
        self.args = args
        self.upload = None
        self.custom = {}
        self.slides = {}
        self.ascii = None
        self.shown = 0

    def show(self, image):
        panel, data = image
        width, height = PANELS[panel]
        self.shown += 1
        path = os.path.join(self.args.out, "shown_%03d.pbm" % self.shown)
        with open(path, "wb") as f:
            f.write(b"P4\n%d %d\n" % (width, height))
            f.write(bytes(b ^ 0xFF for b in data[:width // 8 * height]))
        print("shown", path, flush=True)

    def answer(self, cmd, payload):
        """The replies to one frame."""
        a = self.args
        if cmd == 0x10:
            return [frame(cmd, a.kit.to_bytes(2, "big"))]
        if cmd == 0x11:
            return [frame(cmd, bytes([a.temperature]))]
        if cmd == 0x12:
            return [frame(cmd, bytes([a.board]))]
        if cmd == 0x1F:
            return [frame(cmd, a.firmware.encode("ascii")[:4].ljust(4))]
        if cmd in (0x20, 0x40, 0x50):
            panel, count, index = image_info(payload)
            self.upload = {"load": cmd + 1, "panel": panel, "count": count, "index": index, "chunks": 0, "data": b""}
        elif cmd in (0x21, 0x41, 0x51):
            up = self.upload
            if up is None or up["load"] != cmd or up["chunks"] >= up["count"]:
                return []
            up["chunks"] += 1
            up["data"] += payload
            if up["chunks"] < up["count"]:
                return []
        elif cmd in (0x22, 0x42, 0x52):
            up = self.upload
            if up is not None and up["load"] == cmd - 1 and up["chunks"] == up["count"]:
                image = (up["panel"], up["data"])
                if cmd == 0x42:
                    self.custom[up["index"]] = image
                if cmd == 0x52:
                    self.slides[up["index"]] = image
                    print("slide", up["index"], "kept", flush=True)
                self.show(image)
                self.upload = None
        elif cmd == 0x43:
            index = image_info(payload)[2]
            if index in self.custom:
                self.show(self.custom[index])
        elif cmd == 0x31:
            text = payload[:16].split(b"\0")[0].decode("ascii", "replace")
            self.ascii = (text, int.from_bytes(payload[16:18], "little", signed=True),
                          int.from_bytes(payload[18:20], "little", signed=True))
        elif cmd == 0x32 and self.ascii:
            print("ascii %r x=%d y=%d" % self.ascii, flush=True)
        elif cmd == 0x53:
            print("slideshow on interval=%d start=%d end=%d" % (payload[0], payload[2], payload[3]), flush=True)
        elif cmd == 0x61:
            self.custom.clear()
            self.slides.clear()
        return [frame(cmd)]

    def serve(self, master):
        buf = b""
        while True:
            select.select([master], [], [])
            buf += os.read(master, 4096)
            while buf:
                if buf[0] != 0xB3:
                    buf = buf[1:]
                    continue
                if len(buf) < 2 or len(buf) < buf[1]:
                    break
                length = buf[1]
                data = buf[:length]
                crc = 0
                for b in data[:-1]:
                    crc ^= b
                if length < 6 or crc != data[-1]:
                    print("dropped", data.hex(" ").upper(), flush=True)
                    buf = buf[1:]
                    continue
                buf = buf[length:]
                cmd, payload = data[4], data[5:-1]
                print("received", NAMES.get(cmd, "%02X" % cmd), data.hex(" ").upper(), flush=True)
                if self.args.silent:
                    continue
                for reply in self.answer(cmd, payload):
                    os.write(master, reply)


def main():
    parser = argparse.ArgumentParser(description="Kit stand-in on a pseudo-terminal.")
    parser.add_argument("link", help="the /dev/ttyUSB name to link the port as")
    parser.add_argument("--kit", type=int, default=1, help="kit number (1 = TI_LaunchPad)")
    parser.add_argument("--temperature", type=int, default=25)
    parser.add_argument("--board", type=int, default=1, help="0 = no EPD board")
    parser.add_argument("--firmware", default="1.23", help="four ASCII characters")
    parser.add_argument("--out", default=".", help="folder for the PBM files")
    parser.add_argument("--silent", action="store_true", help="answer no frame")
    args = parser.parse_args()

    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print("kit", args.kit, "on", args.link, "->", os.ttyname(slave), flush=True)
    try:
        Kit(args).serve(master)
    finally:
        os.remove(args.link)


if __name__ == "__main__":
    main()
