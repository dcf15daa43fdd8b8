#!/usr/bin/env bash
# Starts the built updater as its main program does, against a sample update package served on 127.0.0.1.
set -euo pipefail
cd "$(dirname "$0")"
app=src/Update/bin/Debug/net48
port=${PORT:-8765}
package=$(mktemp -d)
echo "A file of the sample update, made $(date)." > "$package/Sample.txt"
(cd "$package" && python3 -m zipfile -c Update.zip Sample.txt && rm Sample.txt)
python3 -m http.server "$port" --bind 127.0.0.1 --directory "$package" > /dev/null 2>&1 &
server=$!
trap 'kill $server; rm -r "$package"' EXIT
sleep 1
kill -0 $server || { echo "Port $port is taken: set PORT to another one."; exit 1; }
url=http://127.0.0.1:$port
start=(mono "$app/WellerexTest.exe" "$url/Update.zip" "$url/" "Sample release notes: Sample.txt is new." "$url/")
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then "${start[@]}"; else xvfb-run -a -s "-screen 0 1024x768x24" "${start[@]}"; fi
echo "Unzipped beside Update.exe: $(ls $app/Sample.txt)"
