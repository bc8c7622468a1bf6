#!/usr/bin/env bash
# Starts the server stand-in on a free 127.0.0.1 port, sends the game's requests to it through
# http_proxy, runs the player, and stops the server when the player exits.
set -e
cd "$(dirname "$0")"
dotnet build -v q --nologo stubs/Server >/dev/null
PORT=$(( 20000 + RANDOM % 20000 ))
while (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; do PORT=$(( 20000 + RANDOM % 20000 )); done
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$PORT" &
SERVER=$!
trap 'kill $SERVER' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; do sleep 0.2; done
export http_proxy=http://127.0.0.1:$PORT
dotnet run --project player
