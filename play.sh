#!/usr/bin/env bash
# Starts the game's server stand-in on a free loopback port and the player against it; when
# GAME_DOMAIN is set, the player uses that server and none is started.
# The player reads screen / click PATH / type PATH TEXT / wait SECONDS / quit from standard input,
# or from the file named as the first argument. PlayerPrefs live in ./PlayerData unless
# UNITY_PERSISTENT_DATA_PATH says otherwise.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -v q -nologo stubs/Player/Player.csproj >&2
if [ -z "${GAME_DOMAIN:-}" ]; then
  dotnet build -v q -nologo stubs/GameServer/GameServer.csproj >&2
  coproc SERVER { exec dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --port 0; }
  trap 'kill $SERVER_PID 2>/dev/null' EXIT
  read -r _ GAME_DOMAIN <&"${SERVER[0]}"
fi
GAME_DOMAIN="$GAME_DOMAIN" dotnet stubs/Player/bin/Debug/net10.0/Player.dll "$@"
