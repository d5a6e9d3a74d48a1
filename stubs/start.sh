#!/bin/bash
# The project's start: builds the plug-in and the example host (a stand-in for the TV server),
# starts the listings stand-in, runs the host under Mono, and stops the listings stand-in when
# the host exits. Without a display: xvfb-run -a bash stubs/start.sh
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/ExampleHost/ExampleHost.csproj -v q -nologo
out=stubs/ExampleHost/bin/Debug/net48
port=${LISTINGS_PORT:-8765}
python3 stubs/listings_server.py "$port" "$out/listings" "$out/plugins/FoxtelChannels.xml" &
server=$!
trap 'kill $server' EXIT
sleep 1
cd "$out"
MONO_IOMAP=all http_proxy=http://127.0.0.1:$port mono ExampleHost.exe
