#!/bin/sh
# Stand-in for the ADS server's start script: the server itself can't be had here. Starts, in the
# background, a small web server on this machine's port 8586 that serves Digital/ from this folder.
cd "$(dirname "$0")" || exit 1
nohup python3 -m http.server 8586 --bind 127.0.0.1 > server.log 2>&1 < /dev/null &
echo $! > server.pid
