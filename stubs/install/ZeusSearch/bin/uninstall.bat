#!/bin/sh
# Stand-in for a service's uninstall script: records which service folder's script ran in the run folder's calls.log.
echo "$(basename "$(dirname "$(dirname "$(realpath "$0")")")") uninstall.bat" >> "${RUN_DIR:-.}/calls.log"
