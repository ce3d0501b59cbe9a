#!/bin/sh
# Stand-in for the Windows speech program that the comment viewer's SoftalkPath names (it cannot
# run here): it speaks nothing and records the arguments it is started with, joined by spaces, one
# line per start, to $SOFTALK_LOG (default: softalk.log beside this script).
log="${SOFTALK_LOG:-$(dirname "$0")/softalk.log}"
printf '%s\n' "$*" >> "$log"
