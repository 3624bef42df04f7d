#!/usr/bin/env bash
# Starts the challenge service stand-in in the background, then the game's start, which reads
# commands from standard input; the stand-in stops with it. Key=Value arguments go to the game
# and override its stubs/device.settings; the stand-in keeps the settings as written.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/ChallengeServer -nologo -v q > /dev/null
dotnet build example -nologo -v q > /dev/null
dotnet stubs/ChallengeServer/bin/Debug/net10.0/ChallengeServer.dll &
server=$!
trap 'kill $server 2> /dev/null' EXIT
port=$(sed -n 's|^ChallengeServiceUrl=.*:\([0-9]*\)/.*|\1|p' stubs/device.settings)
for attempt in $(seq 50); do
    (echo > "/dev/tcp/127.0.0.1/$port") 2> /dev/null && break
    sleep 0.1
done
dotnet example/bin/Debug/net10.0/Example.dll "$@"
