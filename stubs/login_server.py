#!/usr/bin/env python3
"""Stand-in for the login servlet (a sign-in service), used by NT_Servlet.

HTTPS on the given port. POST /Login with the form fields userid and password answers
"result=OK" with the user's hospcd, hospcd2 and cstmid from the user table it is given at its
start, or "result=NG" for an unknown user or a wrong password; POST /DataUpload answers
"result=OK" for a known userid. Replies are "name=value" lines.

usage: login_server.py USERS.tsv CERT.pem KEY.pem [PORT]
"""
import http.server
import ssl
import sys
import urllib.parse


def load_users(path):
    users = {}
    with open(path, encoding="utf-8") as f:
        for line in f:
            if line.strip() and not line.startswith("#"):
                userid, password, hospcd, hospcd2, cstmid = line.rstrip("\n").split("\t")
                users[userid] = dict(password=password, hospcd=hospcd, hospcd2=hospcd2, cstmid=cstmid)
    return users


class Handler(http.server.BaseHTTPRequestHandler):
    users = {}

    def do_POST(self):
        length = int(self.headers.get("Content-Length", 0))
        fields = dict(urllib.parse.parse_qsl(self.rfile.read(length).decode("utf-8"), keep_blank_values=True))
        user = self.users.get(fields.get("userid", ""))
        if self.path.rstrip("/").endswith("/Login"):
            if user and user["password"] == fields.get("password"):
                reply = ["result=OK"] + ["%s=%s" % (k, user[k]) for k in ("hospcd", "hospcd2", "cstmid")]
            else:
                reply = ["result=NG"]
        elif self.path.rstrip("/").endswith("/DataUpload"):
            reply = ["result=OK" if user else "result=NG"]
        else:
            self.send_error(404)
            return
        body = ("\n".join(reply) + "\n").encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    users, cert, key = sys.argv[1:4]
    port = int(sys.argv[4]) if len(sys.argv) > 4 else 443
    Handler.users = load_users(users)
    server = http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(cert, key)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
