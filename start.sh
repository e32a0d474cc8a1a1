#!/usr/bin/env bash
# Starts the kiosk with its stand-ins: the DS-RX1 printer (a CUPS queue on cups-pdf, pages go to
# ~/PDF), the upload/sales server stand-in on 127.0.0.1:8750 (stopped when the kiosk ends), then
# builds the program and runs it from its output folder, under Xvfb unless a DISPLAY is set.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD

bash stubs/ds-rx1-queue.sh

dotnet build stubs/UploadServer/UploadServer.csproj
dotnet build src/BraneVia.csproj

mono stubs/UploadServer/bin/Debug/net48/UploadServer.exe &
SERVER_PID=$!
trap 'kill $SERVER_PID 2>/dev/null || true' EXIT
echo "upload/sales server stand-in: pid $SERVER_PID"

# No sound card here: click sounds go to ALSA's null device.
export ALSA_CONFIG_PATH="$ROOT/stubs/asound.conf"
cd src/bin/Debug/net48/linux-x64
if [ -n "${DISPLAY:-}" ]; then
    ./BraneVia BraneVia.exe
else
    xvfb-run -a -s "-screen 0 1920x1080x24" ./BraneVia BraneVia.exe
fi
