#!/usr/bin/env python3
"""Stand-in for the listings web server, on 127.0.0.1.

Usage: listings_server.py PORT FOLDER CHANNEL_LIST
At its start it writes sample listings into FOLDER, one gzipped XMLTV file <Code>_<yyyy-MM-dd>.xml.gz
for today and the next six days for each code of the channel list. It answers a GET for such a
file with that file and 404 otherwise. The plug-in reaches it as its proxy (http_proxy), so the
request line may hold the whole listings address: only its last part names the file.
"""
import datetime, gzip, http.server, os, re, sys, urllib.parse
import xml.etree.ElementTree as ET

SHOWS = [(6, "Morning News"), (9, "Gardening"), (12, "Midday Movie"), (18, "Evening News"), (20, "Drama"), (22, "Late Show")]


def write_listings(folder, channel_list):
    os.makedirs(folder, exist_ok=True)
    codes = [c.findtext("Code") for c in ET.parse(channel_list).getroot().iter("FoxtelChannel")]
    for day in range(7):
        date = datetime.date.today() + datetime.timedelta(days=day)
        for code in codes:
            tv = ET.Element("tv")
            ET.SubElement(tv, "channel", id=code)
            for n, (hour, title) in enumerate(SHOWS):
                end = SHOWS[n + 1][0] if n + 1 < len(SHOWS) else 24
                stop = datetime.datetime.combine(date, datetime.time()) + datetime.timedelta(hours=end)
                p = ET.SubElement(tv, "programme", start=date.strftime("%Y%m%d") + "%02d0000 +1000" % hour,
                                  stop=stop.strftime("%Y%m%d%H%M%S") + " +1000", channel=code)
                ET.SubElement(p, "title").text = title
            with gzip.open(os.path.join(folder, "%s_%s.xml.gz" % (code, date.isoformat())), "wb") as f:
                f.write(ET.tostring(tv, encoding="utf-8", xml_declaration=True))
    return codes


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        name = os.path.basename(urllib.parse.urlsplit(self.path).path)
        path = os.path.join(self.server.folder, name)
        if not re.fullmatch(r"[^/\\]+_\d{4}-\d{2}-\d{2}\.xml\.gz", name) or not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "application/gzip")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port, folder, channel_list = int(sys.argv[1]), sys.argv[2], sys.argv[3]
    codes = write_listings(folder, channel_list)
    server = http.server.HTTPServer(("127.0.0.1", port), Handler)
    server.folder = folder
    print("listings stand-in: serving %s for 7 days on 127.0.0.1:%d" % (", ".join(codes), port), flush=True)
    server.serve_forever()
