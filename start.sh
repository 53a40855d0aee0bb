#!/usr/bin/env bash
# The start: builds the game-server stand-in (stubs/server) and the host (host/), starts the server on a
# free port with its data folder, and runs the host pointed at it; the server stops when the host ends.
# Typed commands on standard input (host/Program.cs): tap NAME, type NAME TEXT, slide NAME VALUE, pick NAME ITEM,
# swipe DIR, drag X,Y ..., pieces, debug, back, away, frames N, load, show, quit.
#
#   ./start.sh [SAVE_DIR [SERVER_DATA_DIR [LINK]]]
#
# SAVE_DIR is the device's save folder (Application.persistentDataPath), SERVER_DATA_DIR the server's
# accounts; by default both are kept under ${TMPDIR:-/tmp}/telrorex, so that a second start finds the
# account that the first one registered. LINK is a link the phone opens the game from (a friend's invite
# link, as `show` lists it after the invite window's share button).
# With TELROREX_HOLD=title in the environment the game's data loads, while the title is up, only at the
# command `load`, so that its cache-clear and take-over buttons take taps, as a phone's user has the title while the data loads.
set -euo pipefail
cd "$(dirname "$0")"
base="${TMPDIR:-/tmp}/telrorex"
save="${1:-$base/save}"
data="${2:-$base/server}"
mkdir -p "$save" "$data"

build="$data/build.log"
{ dotnet build stubs/server/Server.csproj -v q -nologo && dotnet build host/Host.csproj -v q -nologo; } >"$build" 2>&1 \
	|| { cat "$build" >&2; exit 1; }

log="$data/server.log"
rm -f "$log"
dotnet stubs/server/bin/Debug/net10.0/TelrorexServer.dll --port 0 --data "$data" >"$log" 2>&1 &
server=$!
trap 'kill "$server" 2>/dev/null || true' EXIT

url=""
for _ in $(seq 1 100); do
	url="$(sed -n 's/^listening on \(http[^ ]*\).*/\1/p' "$log" 2>/dev/null || true)"
	[ -n "$url" ] && break
	kill -0 "$server" 2>/dev/null || { cat "$log" >&2; exit 1; }
	sleep 0.1
done
[ -n "$url" ] || { echo "the server did not start; see $log" >&2; exit 1; }
echo "server $url (log $data/server.log), save folder $save" >&2

dotnet host/bin/Debug/net10.0/TelrorexHost.dll --server "$url" --save "$save" ${3:+--link "$3"} ${TELROREX_HOLD:+--hold "$TELROREX_HOLD"}
