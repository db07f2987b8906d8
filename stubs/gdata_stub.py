#!/usr/bin/env python3
"""Stand-in for the video service that YoutubeProvider calls, which cannot be reached from here.

It serves, from the catalogue in videos.json beside it, what the provider and the tiles read:
the Atom feeds (keyword search, standard feeds, single video, related videos), the watch page
with its download token, the video bytes (get_video) and generated PNG thumbnails. Requests come
through http_proxy as absolute URLs, or as plain paths; either way they are routed by path.
A catalogue entry without a duration (a live stream) gets no yt:duration element.

Usage: python3 gdata_stub.py [PORT]   (listens on 127.0.0.1, port 8642 by default)
"""
import hashlib
import json
import os
import struct
import sys
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import escape, quoteattr

FEED_HOST = "http://gdata.youtube.com/feeds/api/videos/"
with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "videos.json")) as f:
    CATALOGUE = json.load(f)
BY_ID = {v["id"]: v for v in CATALOGUE}
NAMESPACES = ('xmlns="http://www.w3.org/2005/Atom" xmlns:media="http://search.yahoo.com/mrss/" '
              'xmlns:yt="http://gdata.youtube.com/schemas/2007" xmlns:gd="http://schemas.google.com/g/2005"')
SORT_KEYS = {"viewCount": "views", "rating": "rating", "published": "published"}
STANDARD_FEED_KEYS = {"most_viewed": "views", "most_popular": "views", "top_rated": "rating", "top_favorites": "rating"}


def token(video_id):
    return hashlib.sha1(("token:" + video_id).encode()).hexdigest()[:16]


def video_bytes(video):
    seed = video["id"].encode()
    return (seed * (video["size"] // len(seed) + 1))[:video["size"]]


def png(width, height, rgb):
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data) & 0xffffffff)
    rows = b"".join(b"\x00" + bytes(rgb) * width for _ in range(height))
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))


def entry(v, root=False):
    vid = v["id"]
    thumbs = "".join('<media:thumbnail url="http://i.ytimg.com/vi/%s/%d.jpg" height="90" width="120"/>' % (vid, n)
                     for n in (1, 2, 3))
    return ('<entry%s><id>%s%s</id><published>%s</published><title type="text">%s</title>'
            '<link rel="alternate" type="text/html" href="http://www.youtube.com/watch?v=%s"/>'
            '<link rel="http://gdata.youtube.com/schemas/2007#video.related" href="%s%s/related?v=2"/>'
            '<link rel="http://gdata.youtube.com/schemas/2007#video.responses" href="%s%s/responses?v=2"/>'
            '<author><name>%s</name></author>'
            '<media:group><media:title>%s</media:title><media:keywords>%s</media:keywords>%s'
            '%s</media:group>'
            '<gd:rating average="%s" max="5" min="1"/><yt:statistics viewCount="%d"/></entry>') % (
        " " + NAMESPACES if root else "", FEED_HOST, vid, v["published"], escape(v["title"]), vid,
        FEED_HOST, vid, FEED_HOST, vid, escape(v["author"]), escape(v["title"]),
        escape(", ".join(v["keywords"])), thumbs,
        '<yt:duration seconds="%d"/>' % v["duration"] if "duration" in v else "", v["rating"], v["views"])


def feed(title, videos, query):
    start = int(query.get("start-index", ["1"])[0])
    count = int(query.get("max-results", ["25"])[0])
    page = videos[start - 1:start - 1 + count]
    return ('<?xml version="1.0" encoding="UTF-8"?><feed %s><title>%s</title>%s</feed>'
            % (NAMESPACES, escape(title), "".join(entry(v) for v in page)))


def search(query):
    words = query.get("q", [""])[0].lower()
    if query.get("searchtype", [""])[0] == "exact":
        found = [v for v in CATALOGUE if words in v["title"].lower()]
    else:
        terms = words.split()
        found = [v for v in CATALOGUE
                 if any(t in v["title"].lower().split() or t in v["keywords"] for t in terms)]
    key = SORT_KEYS.get(query.get("orderby", ["relevance"])[0])
    return sorted(found, key=lambda v: v[key], reverse=True) if key else found


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        parts = [p for p in url.path.split("/") if p]
        if parts[:3] == ["feeds", "api", "videos"]:
            if len(parts) == 3:
                return self.send(200, "application/atom+xml", feed("search", search(query), query))
            video = BY_ID.get(parts[3])
            if video is None:
                return self.send(404, "text/plain", "Video not found")
            if len(parts) == 4:
                return self.send(200, "application/atom+xml",
                                 '<?xml version="1.0" encoding="UTF-8"?>' + entry(video, root=True))
            if parts[4] == "related":
                related = [v for v in CATALOGUE if v is not video and set(v["keywords"]) & set(video["keywords"])]
                return self.send(200, "application/atom+xml", feed("related", related, query))
        if parts[:3] == ["feeds", "api", "standardfeeds"] and len(parts) == 4:
            key = STANDARD_FEED_KEYS.get(parts[3])
            videos = sorted(CATALOGUE, key=lambda v: v[key], reverse=True) if key else CATALOGUE
            return self.send(200, "application/atom+xml", feed(parts[3], videos, {"max-results": [len(videos)]}))
        if parts == ["watch"] and query.get("v", [""])[0] in BY_ID:
            v = BY_ID[query["v"][0]]
            return self.send(200, "text/html", (
                '<html><head><meta name="title" content="%s">\n</head><body><script>\n'
                'var fullscreenUrl = "/watch_fullscreen?fs=1&t=%s&video_id=%s&l=%d&sk=1";\n'
                '</script></body></html>\n') % (v["title"], token(v["id"]), v["id"], v.get("duration", 0)))
        if parts == ["get_video"]:
            v = BY_ID.get(query.get("video_id", [""])[0])
            if v is None:
                return self.send(404, "text/plain", "Video not found")
            if query.get("t", [""])[0] != token(v["id"]):
                return self.send(403, "text/plain", "Wrong token")
            return self.send(200, "video/mp4", video_bytes(v))
        if len(parts) == 3 and parts[0] == "vi" and parts[1] in BY_ID:
            digest = hashlib.md5((parts[1] + parts[2]).encode()).digest()
            return self.send(200, "image/png", png(120, 90, digest[:3]))
        self.send(404, "text/plain", "Not found")

    def send(self, status, content_type, body):
        data = body if isinstance(body, bytes) else body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8642
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("listening on 127.0.0.1:%d" % port, flush=True)
    server.serve_forever()
