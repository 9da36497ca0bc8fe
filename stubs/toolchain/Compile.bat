#!/bin/sh
# Stand-in for the compile toolchain's batch file (a shell script under its .bat name). Copy it into
# the project folder and set its name as the compile batch file in Project Options. MCXShape's
# Generate and Compile runs it there after writing the C sources, with one argument, MCXShape's
# own folder. It cannot compile for a controller: it packs the generated sources (AGF_*, found in
# App, BIN or the project folder, where AGF_SetEnv.bat is) into app.pk in the project folder and
# writes app.pk.sym with the sizes in bytes measured from those sources; app.pk is also put into
# MyKFiles/ in the project folder, the folder that Copy Application To MyK imports onto the key.
# The sizes:
#   PKSize = app.pk; RomSize = Rom0Size = the AGF_*.c files; PersistentSize = AGF_Params*.c;
#   RamSize = AGF_StatusVar.c; UI_RomSize = the *.rc files; UI_PersistentSize = AGF_Params_UI.c;
#   UI_RamSize = AGF_MenuDef*.c.
# Exit code 0 = done, 1 = no generated sources.

src=""
for d in App BIN .; do
    if [ -f "$d/AGF_SetEnv.bat" ]; then src="$d"; break; fi
done
if [ -z "$src" ]; then
    echo "No generated sources (AGF_SetEnv.bat) in App, BIN or $(pwd)" >&2
    exit 1
fi

# total size in bytes of the files of $src that match the pattern $1
size() {
    n=0
    for f in "$src"/$1; do
        [ -f "$f" ] && n=$((n + $(wc -c < "$f")))
    done
    echo $n
}

(cd "$src" && tar -cf - AGF_*) > app.pk || exit 1
rom=$(size 'AGF_*.c')
cat > app.pk.sym <<SYM
<?xml version="1.0" encoding="utf-8"?>
<mcxpackage>
  <bininfo>
    <binfile>app.pk</binfile>
    <PersistentSize>$(size 'AGF_Params*.c')</PersistentSize>
    <RamSize>$(size AGF_StatusVar.c)</RamSize>
    <RomSize>$rom</RomSize>
    <Rom0Size>$rom</Rom0Size>
    <PKSize>$(wc -c < app.pk | tr -d ' ')</PKSize>
    <UI_PersistentSize>$(size AGF_Params_UI.c)</UI_PersistentSize>
    <UI_RamSize>$(size 'AGF_MenuDef*.c')</UI_RamSize>
    <UI_RomSize>$(size '*.rc')</UI_RomSize>
  </bininfo>
</mcxpackage>
SYM
mkdir -p MyKFiles && cp app.pk MyKFiles/ || exit 1
echo "app.pk: $(wc -c < app.pk) bytes from $src"
