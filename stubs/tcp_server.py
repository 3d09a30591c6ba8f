#!/usr/bin/env python3
"""Stand-in for the receipt server on port 15123, used by NT_TcpIp.

Speaks the packet layout of NT_TcpIp.MakeTcpPacket / SetPacketStruct: a 4-digit length, then
version(15) prepare(6) version(15) prepare(6) opcode(2) subcode(2) response flag(2) timeout(4)
result(4) body type(1) body length(4) and the body.
  02  user, MD5 of the password, MD5 of the IP: answers 1000 for a user of the table it is given
      at its start, 1012 for a wrong password, 1011 for an unknown user
  11  creates the folder named by the body (no answer)
  12  the file name, then a 10-digit size and the bytes: stores the file (no answer)
  14  import, 15 import and check; body user, customer id, registration UID: opens the stored
      zips with the registration UID as password, reads the receipt file, answers 1000, or 1019
      when there is none; each import is recorded in ROOT/imports.log
  99  ends the session
Files are kept under ROOT, the server's path as given below it.

usage: tcp_server.py USERS.tsv ROOT [PORT]
"""
import glob
import hashlib
import os
import socketserver
import sys
import zipfile


def load_users(path):
    users = {}
    with open(path, encoding="utf-8") as f:
        for line in f:
            if line.strip() and not line.startswith("#"):
                fields = line.rstrip("\n").split("\t")
                users[fields[0]] = fields[1]
    return users


class Handler(socketserver.StreamRequestHandler):
    users = {}
    root = "."

    def read_exact(self, size):
        data = b""
        while len(data) < size:
            chunk = self.rfile.read(size - len(data))
            if not chunk:
                raise EOFError
            data += chunk
        return data

    def local_path(self, server_path):
        path = os.path.realpath(os.path.join(self.root, server_path.lstrip("/")))
        if not path.startswith(os.path.realpath(self.root) + os.sep):
            raise ValueError("outside the root: " + server_path)
        return path

    def reply(self, header, result):
        packet = header[:44] + "02" + "01" + "5000" + result + "1" + "0000"
        data = packet.encode("utf-8")
        self.wfile.write(("%04d" % len(data)).encode() + data)

    def handle(self):
        try:
            while True:
                length = int(self.read_exact(4))
                packet = self.read_exact(length).decode("utf-8")
                header, opcode, body = packet[:61], packet[42:44], packet[65 - 4:]
                if opcode == "02":
                    userid, password_md5 = (body.split(",") + ["", ""])[:2]
                    if userid not in self.users:
                        self.reply(header, "1011")
                    elif hashlib.md5(self.users[userid].encode()).hexdigest() == password_md5:
                        self.reply(header, "1000")
                    else:
                        self.reply(header, "1012")
                elif opcode == "11":
                    os.makedirs(self.local_path(body), exist_ok=True)
                elif opcode == "12":
                    size = int(self.read_exact(10))
                    data = self.read_exact(size)
                    path = self.local_path(body)
                    os.makedirs(os.path.dirname(path), exist_ok=True)
                    with open(path, "wb") as f:
                        f.write(data)
                elif opcode in ("14", "15"):
                    reg_uid = body.split(",")[-1]
                    self.reply(header, self.import_receipts(opcode, reg_uid))
                elif opcode == "99":
                    return
        except (EOFError, ConnectionError):
            return

    def import_receipts(self, opcode, reg_uid):
        folder = self.local_path("home/appuser/dat/IF_IN/" + reg_uid)
        for zip_path in sorted(glob.glob(os.path.join(folder, "*.zip"))):
            with zipfile.ZipFile(zip_path) as archive:
                for name in archive.namelist():
                    text = archive.read(name, pwd=reg_uid.encode()).decode("shift_jis")
                    if text.startswith("IR,"):
                        with open(os.path.join(self.root, "imports.log"), "a", encoding="utf-8") as log:
                            log.write("%s %s %s %d\n" % (opcode, reg_uid, name, len(text.splitlines())))
                        return "1000"
        return "1019"


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    Handler.users = load_users(sys.argv[1])
    Handler.root = sys.argv[2]
    os.makedirs(Handler.root, exist_ok=True)
    port = int(sys.argv[3]) if len(sys.argv) > 3 else 15123
    Server(("127.0.0.1", port), Handler).serve_forever()


if __name__ == "__main__":
    main()
