#!/bin/sh
# Stand-in for Simulator.bat (a shell script under its .bat name), which starts the PC simulator on
# the compiled application. Copy it into the project folder; MCXShape's Start PC Simulator runs it
# there with one argument, MCXShape's own folder, and does not wait for it. There is no simulator:
# it finds the package the compile left (app.pk in App, Bin, MykFiles or the project folder, the
# order the size check uses) and writes what it would run, with its sizes from app.pk.sym, to
# Simulator.log in the project folder.
# Exit code 0 = done, 1 = no app.pk.

pk=""
for d in App Bin MykFiles .; do
    if [ -f "$d/app.pk" ]; then pk="$d/app.pk"; break; fi
done
if [ -z "$pk" ]; then
    echo "Simulator: no app.pk in $(pwd)" | tee Simulator.log >&2
    exit 1
fi
{
    echo "Simulator: running $pk ($(wc -c < "$pk" | tr -d ' ') bytes), tools in $1"
    [ -f "$pk.sym" ] && grep -o '<[A-Za-z0-9_]*Size>[0-9]*' "$pk.sym" | sed 's/<//; s/>/ = /'
} > Simulator.log
cat Simulator.log
