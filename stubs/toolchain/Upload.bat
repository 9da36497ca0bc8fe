#!/bin/sh
# Stand-in for Upload.bat (a shell script under its .bat name), which uploads the compiled
# application into the controller. Copy it into the project folder; MCXShape's Upload Into Device
# runs it there with one argument, MCXShape's own folder, and does not wait for it. The controller
# is the folder Device in the project folder: the package the compile left (app.pk in App, Bin,
# MykFiles or the project folder, the order the size check uses) is copied to Device/app.pk.
# Exit code 0 = done, 1 = no app.pk.

pk=""
for d in App Bin MykFiles .; do
    if [ -f "$d/app.pk" ]; then pk="$d/app.pk"; break; fi
done
if [ -z "$pk" ]; then
    echo "Upload: no app.pk in $(pwd)" >&2
    exit 1
fi
mkdir -p Device && cp "$pk" Device/app.pk || exit 1
echo "Upload: $pk ($(wc -c < "$pk" | tr -d ' ') bytes) -> Device"
