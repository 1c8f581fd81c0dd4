#!/bin/sh
# Stand-in for the ADS server's stop script: ends the web server that startup.bat started.
cd "$(dirname "$0")" || exit 1
[ -f server.pid ] && kill "$(cat server.pid)" && rm -f server.pid
exit 0
