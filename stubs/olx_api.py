"""Stand-in for the olx.co.id API (not to be had here), on 127.0.0.1:PORT, serving olx.json."""
import json, os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse

DATA = json.load(open(os.path.join(os.path.dirname(__file__), "olx.json")))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.path == "/api/relevance/v4/search":
            page = int(q["page"])
            body = [a for a in DATA["ads"] if q["query"].lower() in a["title"].lower()
                    and q.get("category", a["category"]) == a["category"]][2 * page - 2:2 * page]
        else:
            body = next((u for u in DATA["users"] if url.path == "/api/users/%s" % u["id"]), None)
            if body is None:
                return self.send_error(404)
        out = json.dumps({"data": body}).encode()
        self.send_response(200)
        self.end_headers()
        self.wfile.write(out)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
