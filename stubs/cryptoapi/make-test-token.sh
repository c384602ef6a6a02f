#!/bin/sh
# Makes a software token for the crypto provider stand-in: the station's token (container "station",
# PIN 12345678) and the regional centre's (container "rcoi", PIN 87654321), valid for a year.
# usage: make-test-token.sh <token folder>; then export CSP_STANDIN_TOKEN_DIR=<token folder>
set -e
here=$(cd "$(dirname "$0")" && pwd)
make -s -C "$here"
"$here/csp-standin-mkcontainer" "$1" station 12345678 "Член ГЭК станции" 365
"$here/csp-standin-mkcontainer" "$1" rcoi 87654321 "РЦОИ" 365
