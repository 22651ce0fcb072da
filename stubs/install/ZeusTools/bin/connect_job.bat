#!/bin/sh
# Stand-in for the product's database connect script: records that it ran, with its arguments, in calls.log beside it.
echo "$(basename "$0") $*" >> "$(dirname "$0")/calls.log"
