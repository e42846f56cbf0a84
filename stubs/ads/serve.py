#!/usr/bin/env python3
# Stand-in for the ad service (not the service itself): serves this folder over HTTP on 127.0.0.1,
# to requests sent to it directly or as a proxy (HTTP_PROXY=http://127.0.0.1:PORT), so the
# catalogue URLs of both parts reach it unchanged. Usage: serve.py [PORT] (default 8765).
import functools, http.server, os, sys, urllib.parse

class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urllib.parse.urlsplit(path).path)

port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
folder = os.path.dirname(os.path.abspath(__file__))
http.server.ThreadingHTTPServer(("127.0.0.1", port), functools.partial(Handler, directory=folder)).serve_forever()
