#!/usr/bin/python3
"""Update server for AutoUpdate on this machine: Debian's pyftpdlib serving a folder read-only.

Its handler answers SIZE in ASCII mode too: pyftpdlib refuses SIZE there, and Mono's
FtpWebRequest asks for the size without switching to binary first, so the progress bar
would never move.

usage: /usr/bin/python3 stubs/ftpserver.py ROOT PORT USER PASSWORD
"""
import sys

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


class UpdateHandler(FTPHandler):
    def ftp_SIZE(self, path):
        current_type = self._current_type
        self._current_type = "i"
        try:
            return FTPHandler.ftp_SIZE(self, path)
        finally:
            self._current_type = current_type


def main(root, port, user, password):
    authorizer = DummyAuthorizer()
    authorizer.add_user(user, password, root, perm="elr")
    UpdateHandler.authorizer = authorizer
    FTPServer(("127.0.0.1", int(port)), UpdateHandler).serve_forever()


if __name__ == "__main__":
    main(*sys.argv[1:5])
