#!/usr/bin/env python3
"""Stand-in for the hospital's SQL Server (HIS): a small TDS server on 127.0.0.1:1433 that hands
every statement on to SQLite, enough for Mono's System.Data.SqlClient. Sign-in is not rebuilt: the
login's token is accepted as it comes. The database file is made from src/Study_Info_Mst.sql when
there is none.

Usage: his.py DATABASE_FILE
"""
import os
import socketserver
import sqlite3
import struct
import sys

SCHEMA = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'src', 'Study_Info_Mst.sql')
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
DONE_MORE, DONE_ERROR, DONE_COUNT = 0x01, 0x02, 0x10


def b_varchar(text):
    return bytes([len(text)]) + text.encode('utf-16-le')


def us_varchar(text):
    return struct.pack('<H', len(text)) + text.encode('utf-16-le')


def done(token, status, count=0, command=0):
    return struct.pack('<BHHQ', token, status, command, count)


def envchange(kind, new, old):
    body = bytes([kind]) + new + old
    return b'\xE3' + struct.pack('<H', len(body)) + body


def login_reply():
    ack = b'\x01' + struct.pack('>I', 0x74000004) + b_varchar('HIS stand-in') + bytes([16, 0, 0, 0])
    return (envchange(1, b_varchar('HIS'), b_varchar('master'))
            + envchange(7, bytes([5]) + COLLATION, b'\x00')
            + b'\xAD' + struct.pack('<H', len(ack)) + ack
            + done(0xFD, 0))


def error(message):
    body = (struct.pack('<IBB', 50000, 1, 16) + us_varchar(message) + b_varchar('his-db.example')
            + b_varchar('') + struct.pack('<I', 1))
    return b'\xAA' + struct.pack('<H', len(body)) + body


class Reader:
    def __init__(self, data):
        self.data, self.pos = data, 0

    def take(self, n):
        self.pos += n
        return self.data[self.pos - n:self.pos]

    def unpack(self, fmt):
        return struct.unpack(fmt, self.take(struct.calcsize(fmt)))[0]


def rpc_value(r):
    """Reads one parameter's TYPE_INFO and value: INTN and NVARCHAR (also as nvarchar(max))."""
    kind = r.unpack('B')
    if kind == 0x26:
        r.take(1)
        size = r.unpack('B')
        return int.from_bytes(r.take(size), 'little', signed=True) if size else None
    if kind == 0xE7:
        maxlen = r.unpack('<H')
        r.take(5)
        if maxlen != 0xFFFF:
            size = r.unpack('<H')
            return None if size == 0xFFFF else r.take(size).decode('utf-16-le')
        if r.unpack('<Q') == 0xFFFFFFFFFFFFFFFF:
            return None
        chunks = []
        while True:
            size = r.unpack('<I')
            if size == 0:
                return b''.join(chunks).decode('utf-16-le')
            chunks.append(r.take(size))
    raise ValueError('parameter type 0x%02X is not served' % kind)


def read_rpc(data):
    """sp_executesql: the statement, the declarations, then one value a parameter."""
    r = Reader(data)
    r.take(r.unpack('<I') - 4)
    if r.unpack('<H') != 0xFFFF or r.unpack('<H') != 10:
        raise ValueError('only sp_executesql is served')
    r.take(2)
    statement, params = None, {}
    index = 0
    while r.pos < len(data):
        name = r.take(r.unpack('B') * 2).decode('utf-16-le')
        r.take(1)
        value = rpc_value(r)
        if index == 0:
            statement = value
        elif index > 1:
            params[name.lstrip('@')] = value
        index += 1
    return statement, params


def column(values):
    """The TYPE_INFO of a result column, from the values SQLite gave it."""
    present = [v for v in values if v is not None]
    if present and all(isinstance(v, int) for v in present):
        return b'\x26\x08' if any(not -2**31 <= v < 2**31 for v in present) else b'\x26\x04'
    if present and all(isinstance(v, float) for v in present):
        return b'\x6D\x08'
    return b'\xE7' + struct.pack('<H', 8000) + COLLATION


def cell(type_info, value):
    if value is None:
        return b'\xFF\xFF' if type_info[0] == 0xE7 else b'\x00'
    if type_info[0] == 0x26:
        return bytes([type_info[1]]) + value.to_bytes(type_info[1], 'little', signed=True)
    if type_info[0] == 0x6D:
        return b'\x08' + struct.pack('<d', value)
    data = str(value).encode('utf-16-le')
    return struct.pack('<H', len(data)) + data


def results(cursor, token, status):
    """COLMETADATA and ROWs of a select, then the statement's DONE with its row count."""
    if cursor.description is None:
        return done(token, status | DONE_COUNT, max(cursor.rowcount, 0))
    rows = cursor.fetchall()
    types = [column([row[i] for row in rows]) for i in range(len(cursor.description))]
    out = b'\x81' + struct.pack('<H', len(types))
    for type_info, desc in zip(types, cursor.description):
        out += struct.pack('<IH', 0, 0x0001) + type_info + b_varchar(desc[0])
    for row in rows:
        out += b'\xD1' + b''.join(cell(t, v) for t, v in zip(types, row))
    return out + done(token, status | DONE_COUNT, len(rows), 0xC1)


class Connection(socketserver.BaseRequestHandler):
    def receive(self):
        """One message, joined from its packets; None when the client has gone."""
        kind, payload = None, b''
        while True:
            header = self.read(8)
            if header is None:
                return None, None
            kind, status, length = struct.unpack('>BBH', header[:4])
            payload += self.read(length - 8) or b''
            if status & 0x01:
                return kind, payload

    def read(self, n):
        data = b''
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                return None
            data += chunk
        return data

    def send(self, payload):
        size = 4096 - 8
        for start in range(0, max(len(payload), 1), size):
            part = payload[start:start + size]
            last = start + size >= len(payload)
            self.request.sendall(struct.pack('>BBHHBB', 4, 1 if last else 0, len(part) + 8, 0, 1, 0) + part)

    def handle(self):
        db = sqlite3.connect(self.server.database, isolation_level=None, timeout=10)
        while True:
            kind, payload = self.receive()
            if kind is None:
                break
            if kind == 0x12:
                # PRELOGIN: VERSION, and ENCRYPTION = not supported.
                self.send(b'\x00\x00\x0B\x00\x06\x01\x00\x11\x00\x01\xFF' + bytes([16, 0, 0, 0, 0, 0]) + b'\x02')
            elif kind == 0x10:
                self.send(login_reply())
            elif kind in (0x01, 0x03):
                self.send(self.execute(db, kind, payload))
            elif kind == 0x06:
                self.send(done(0xFD, 0x20))
        db.close()

    def execute(self, db, kind, payload):
        # An RPC's statement ends with DONEINPROC, a batch's with DONE.
        rpc = kind == 0x03
        token, status = (0xFF, DONE_MORE) if rpc else (0xFD, 0)
        try:
            if rpc:
                statement, params = read_rpc(payload)
            else:
                statement, params = payload[struct.unpack('<I', payload[:4])[0]:].decode('utf-16-le'), {}
            out = results(db.execute(statement, params), token, status)
        except (sqlite3.Error, ValueError) as e:
            out = error(str(e)) + done(token, status | DONE_ERROR)
        if rpc:
            out += b'\x79' + struct.pack('<i', 0) + done(0xFE, 0)
        return out


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    database = sys.argv[1]
    if not os.path.exists(database):
        with open(SCHEMA) as schema, sqlite3.connect(database) as db:
            db.executescript(schema.read())
    server = Server(('127.0.0.1', 1433), Connection)
    server.database = database
    server.serve_forever()


if __name__ == '__main__':
    main()
