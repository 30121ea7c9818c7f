#!/bin/sh
# Stand-in for Windows naming a process after its .exe. Under Mono every other Mono process is
# named mono-sgen, so Form1's CheckInstanceOfApp would never see a second copy. This makes a copy
# of the Mono binary named ListOfStuff beside ListOfStuff.exe, once, and starts the program
# through it, so that each copy runs as ListOfStuff.
dir="$(dirname "$0")/../src/bin/Debug/net48"
[ -x "$dir/ListOfStuff" ] || cp "$(readlink -f "$(command -v mono)")" "$dir/ListOfStuff"
exec "$dir/ListOfStuff" "$dir/ListOfStuff.exe" "$@"
