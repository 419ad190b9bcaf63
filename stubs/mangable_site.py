#!/usr/bin/env python3
"""Stand-in for the Mangable manga web site, which can't be reached here.

A small local web server whose pages have the shape that the patterns of MGRUtil.Mangable
expect. It builds them from a folder tree ROOT/<manga name>/<chapter number>/<page images>,
the pages of a chapter in file-name order. It answers plain requests and proxy requests
("GET http://mangable.com/... HTTP/1.1") alike, so the program reaches it unchanged with
http_proxy=http://127.0.0.1:PORT.

    python3 stubs/mangable_site.py [--port N] [--root DIR] [--delay SECONDS]

--port 0 takes a free port and prints it first; --delay waits before each answer.
"""
import argparse
import html
import os
import sys
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import quote, unquote, urlsplit


def chapters(root, manga):
    folder = os.path.join(root, manga)
    return sorted((int(c) for c in os.listdir(folder) if c.isdigit()), reverse=True)


def chapter_folder(root, manga, number):
    folder = os.path.join(root, manga)
    for c in os.listdir(folder):
        if c.isdigit() and int(c) == number:
            return os.path.join(folder, c)
    return None


class Handler(BaseHTTPRequestHandler):
    root = "."
    delay = 0.0

    def do_GET(self):
        time.sleep(self.delay)
        url = urlsplit(self.path)
        self.base = "http://" + (url.netloc or self.headers.get("Host", "localhost"))
        parts = [unquote(p) for p in url.path.split("/") if p]
        try:
            body, kind = self.answer(parts)
        except (OSError, ValueError, IndexError):
            body = None
        if body is None:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def answer(self, parts):
        if parts == ["manga-list"]:
            links = ['<li><a href="%s/%s/" title="%s Manga">%s</a></li>'
                     % (self.base, quote(m), html.escape(m), html.escape(m))
                     for m in sorted(os.listdir(self.root))
                     if os.path.isdir(os.path.join(self.root, m))]
            return self.page(links), "text/html; charset=utf-8"
        if parts[0] == "images" and len(parts) == 4:
            folder = chapter_folder(self.root, parts[1], int(parts[2]))
            with open(os.path.join(folder, os.path.basename(parts[3])), "rb") as f:
                return f.read(), "image/png"
        manga = parts[0]
        if len(parts) == 1:
            links = ['<li><a href="%s/%s/chapter-%d/" title="%s Chapter %d">%s %d</a></li>'
                     % (self.base, quote(manga), n, html.escape(manga), n, html.escape(manga), n)
                     for n in chapters(self.root, manga)]
            return self.page(links), "text/html; charset=utf-8"
        if not parts[1].startswith("chapter-"):
            return None, None
        number = int(parts[1][len("chapter-"):])
        files = sorted(os.listdir(chapter_folder(self.root, manga, number)))
        current = int(parts[2]) if len(parts) > 2 else 1
        chapter_url = "%s/%s/chapter-%d/" % (self.base, quote(manga), number)
        next_url = chapter_url + str(current + 1) if current < len(files) else chapter_url
        options = "".join("<option>%d</option>" % (i + 1) for i in range(len(files)))
        lines = ['<div><select>%s</select> Of %d pages</div>' % (options, len(files)),
                 '<a href="%s" title="%s Chapter %d"><img src="%s/images/%s/%d/%s" /></a>'
                 % (next_url, html.escape(manga), number, self.base, quote(manga), number,
                    quote(files[current - 1]))]
        return self.page(lines), "text/html; charset=utf-8"

    @staticmethod
    def page(lines):
        return ("<html><body>\n%s\n</body></html>\n" % "\n".join(lines)).encode("utf-8")

    def log_message(self, format, *args):
        pass


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the Mangable manga web site.")
    parser.add_argument("--port", type=int, default=8080)
    parser.add_argument("--root", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "mangable"))
    parser.add_argument("--delay", type=float, default=0.0)
    args = parser.parse_args()
    Handler.root = args.root
    Handler.delay = args.delay
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print(server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    sys.exit(main())
