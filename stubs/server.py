#!/usr/bin/env python3
"""Stand-in for the program's server, which starts and stops connection processes on other
machines and can't be had here. It answers the calls of src/Piko2/ItemCodeState.cs from the
programs, processes and read flags of a data file, kept in memory while it runs, logging each
call and its JSON to stderr, and serves the files of a folder over GET (the updater's list and
files).

    python3 stubs/server.py [port] [data file] [files folder]
"""
import json
import os
import sys
from functools import partial
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer

here = os.path.dirname(os.path.abspath(__file__))
port = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
with open(sys.argv[2] if len(sys.argv) > 2 else os.path.join(here, "server-data.json"), encoding="utf-8") as f:
    data = json.load(f)
files = sys.argv[3] if len(sys.argv) > 3 else os.path.join(here, "files")


def reply(code, msg, body=None):
    return {"code": code, "msg": msg, "data": body}


def find(items, key, value):
    return next((item for item in items if str(item[key]) == str(value)), None)


def modes(req):
    program = find(data["programs"], "sfproid", req.get("foundProgramId"))
    if program is None:
        return reply(404, "未找到程序")
    size = int(req.get("pageSize", 10))
    start = (int(req.get("pageNum", 1)) - 1) * size
    page = [{"modeCode": code} for code in program["modes"][start:start + size]]
    return reply(200, "成功", {"list": page, "total": len(program["modes"])})


def related_process(req):
    program = find(data["programs"], "id", req.get("id"))
    process = program and find(data["processes"], "id", program["lcHardwareId"])
    if process is None:
        return reply(404, "未找到关联进程")
    return reply(200, "成功", {"lcPort": process["url"]})


def processes(req):
    return reply(200, "成功", [p for p in data["processes"] if (req.get("name") or "") in p["name"]])


def operate(req):
    process = find(data["processes"], "id", req.get("upLcHardwareId"))
    if process is None or req.get("operate") not in (1, 2):
        return reply(404, "未找到进程或操作")
    process["run"] = 1 if req["operate"] == 1 else 0
    return reply(200, "成功", process)


def reset_msg(req):
    program = find(data["programs"], "funcModeId", req.get("funcModeId"))
    if program is None:
        return reply(500, "未获取到角色")
    program["flags"][req.get("uploadMode")] = req.get("uploadStatus")
    return reply(200, "成功", program["flags"])


routes = {
    "/func/func/func_mode/find_funcModeByPage": modes,
    "/auth/auth/find_rel_lcHardware": related_process,
    "/func/func/lcHardware/find_lcAllHardwares": processes,
    "/func/func/lcHardware/cascade_operate": operate,
    "/func/func/auth/func_inter_reset_msg": reset_msg,
}


class Handler(SimpleHTTPRequestHandler):
    def do_POST(self):
        req = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        self.log_message("%s %s", self.path, json.dumps(req))
        route = routes.get(self.path)
        body = json.dumps(route(req) if route else reply(404, "没有这个接口"), ensure_ascii=False).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", port), partial(Handler, directory=files)).serve_forever()
