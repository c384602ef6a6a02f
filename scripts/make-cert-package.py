#!/usr/bin/env python3
"""Writes a regional certificate package as the station reads it (014 CertificateManager.Parse):
Int32 region, Int64 date ticks, Int32 count, then for each certificate an Int32 length and its bytes.
usage: make-cert-package.py <package file> <region> <certificate file>... [--date yyyy-mm-dd]"""
import datetime, struct, sys

args = sys.argv[1:]
date = datetime.datetime.now()
if '--date' in args:
    i = args.index('--date')
    date = datetime.datetime.strptime(args[i + 1], '%Y-%m-%d')
    del args[i:i + 2]
out, region, certs = args[0], int(args[1]), [open(f, 'rb').read() for f in args[2:]]
ticks = (date - datetime.datetime(1, 1, 1)) // datetime.timedelta(microseconds=1) * 10
with open(out, 'wb') as f:
    f.write(struct.pack('<iqi', region, ticks, len(certs)))
    for cert in certs:
        f.write(struct.pack('<i', len(cert)) + cert)
