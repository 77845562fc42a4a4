#!/usr/bin/env bash
# Starts the launcher with its stand-ins: builds the launcher and the stand-ins for the store
# client and the game (the game's into the launcher's output folder, where App.config points),
# writes the store client stand-in's path as ClientPath into Mono's registry at the key that Play
# opens (as root), and runs the launcher from its output folder.
set -euo pipefail
cd "$(dirname "$0")/.."
out=src/bin/Debug/net48
dotnet build src/TormetroSetup.csproj
dotnet build stubs/fifaco
dotnet build stubs/Tormetro18 -o "$out"
key=/etc/mono/registry/LocalMachine/software/wow6432node/origin
mkdir -p "$key"
echo "<values><value name=\"ClientPath\" type=\"string\">$PWD/stubs/fifaco/bin/Debug/net10.0/fifaco</value></values>" > "$key/values.xml"
cd "$out"
exec mono TormetroSetup.exe
