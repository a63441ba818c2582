#!/usr/bin/env bash
# Starts the program as a user does, on the display in $DISPLAY: builds it if needed, serves the
# data (stubs/DataServer/data, or the folder given) from the data server stand-in on a free
# loopback port, runs Reports.exe with its downloads sent there, and exits with its exit code.
# Usage: ./start.sh [data folder]
set -u
cd "$(dirname "$0")"
data=$(realpath "${1:-stubs/DataServer/data}")
dotnet build -nologo -v q src/Reports.csproj >&2 && dotnet build -nologo -v q stubs/DataServer/DataServer.csproj >&2 || exit 1

coproc SERVER { exec mono stubs/DataServer/bin/Debug/net48/DataServer.exe "$data" 0; }
trap 'kill "$SERVER_PID" 2>/dev/null' EXIT
read -r listening <&"${SERVER[0]}" || exit 1
echo "$listening" >&2

http_proxy="http://127.0.0.1:${listening##*:}" MONO_IOMAP=all MONO_WINFORMS_XIM_STYLE=disabled \
  mono src/bin/Debug/net48/Reports.exe
