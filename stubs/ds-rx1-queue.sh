#!/usr/bin/env bash
# Plain stand-in for the DNP DS-RX1 printer; not the real thing. Sets up a CUPS queue named DS-RX1
# on cups-pdf, which writes every printed page into ~/PDF of the user who prints (as root:
# /root/PDF), and starts the CUPS scheduler first when it is not running. Needs root and the
# packages cups and printer-driver-cups-pdf. Run by start.sh and .ci/run.
set -euo pipefail

if ! LC_ALL=C lpstat -r 2>/dev/null | grep -q "is running"; then
    cupsd
    for _ in $(seq 50); do
        LC_ALL=C lpstat -r 2>/dev/null | grep -q "is running" && break
        sleep 0.1
    done
fi

# cups-pdf's own PPD, told that the filters make the copies (cups-pdf would write one).
ppd=$(mktemp --suffix=.ppd)
sed 's/^\*ColorDevice:/*cupsManualCopies: True\n&/' /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd > "$ppd"
lpadmin -p DS-RX1 -E -v cups-pdf:/ -P "$ppd"
rm -f "$ppd"
