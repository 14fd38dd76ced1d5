#!/usr/bin/env python3
"""Stand-in for VIS, the outside vehicle information server that takes road-tax records.

It is not the real VIS: it listens on 127.0.0.1, takes a POST of one vehicle record (JSON) at
/api/vehicle/roadworthiness (AppConstants.VISServiceMethod), answers 401 unless the bearer is the
SHA-512 hex of the VIS bearer it was given, and keeps the records it accepts in memory, keyed by
ReferenceNumber.

Usage: python3 stubs/vis_stub.py PORT VIS_BEARER
"""
import hashlib
import json
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

METHOD_PATH = "/api/vehicle/roadworthiness"
records = {}


class Handler(BaseHTTPRequestHandler):
    def reply(self, code, body):
        data = json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        if self.path != METHOD_PATH:
            return self.reply(404, {"status": False, "message": "Not found"})
        if self.headers.get("Authorization") != "Bearer " + self.server.bearer_hash:
            return self.reply(401, {"status": False, "message": "Unauthorized"})
        try:
            record = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))))
        except ValueError:
            return self.reply(400, {"status": False, "message": "Invalid JSON"})
        for field in ("Registration_Number", "ReferenceNumber"):
            if not record.get(field):
                return self.reply(200, {"status": False, "message": f"{field} is required"})
        reference = record["ReferenceNumber"]
        if reference in records:
            return self.reply(200, {"status": False, "message": "Transaction already Posted"})
        records[reference] = record
        self.reply(200, {"status": True, "message": f"Vehicle {record['Registration_Number']} posted"})


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    server.bearer_hash = hashlib.sha512(sys.argv[2].encode()).hexdigest()
    server.serve_forever()
