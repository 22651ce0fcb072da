#!/bin/sh
# Stand-in for Windows' lookup of a program named without a folder: Windows runs the uninstall.bat of the working folder, Mono
# looks on PATH and finds this, which hands on to the working folder's uninstall.bat.
exec ./uninstall.bat "$@"
