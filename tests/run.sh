#!/bin/bash
# Runs the built GarneNo.exe under Mono in fresh copies of stubs/REContainer and checks what it did.
root=$(cd "$(dirname "$0")/.." && pwd) passed=0 failed=0

# fresh ID: moves into a new copy of stubs/REContainer whose descriptor holds ID
fresh() {
    cp -r "$root/stubs/REContainer" "$(mktemp -d)" && cd "$_/REContainer" || exit 1
    sed -i "s|<id>.*</id>|<id>$1</id>|" META-INF/AIR/application.xml
}

# launch: runs GarneNo beside that copy, waits for the game, then prints the descriptor's id and the started ones
launch() {
    (cd .. && MONO_IOMAP=all timeout 20 mono "$root/src/GarneNo/bin/Debug/net48/GarneNo.exe" 2>/dev/null); sleep 1
    sed -n 's|.*<id>\(.*\)</id>|\1|p' META-INF/AIR/application.xml started.log 2>/dev/null | xargs
}

check() {
    if [ "$2" = "$3" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL $1: got '$2', want '$3'"; fi
}

fresh RalvolixEnergy-0
check "the job" "$(launch)" "RalvolixEnergy-1 RalvolixEnergy-1"
check "the job, again" "$(launch)" "RalvolixEnergy-2 RalvolixEnergy-1 RalvolixEnergy-2"
fresh RalvolixEnergy-4
check "the wrap" "$(launch)" "RalvolixEnergy-0 RalvolixEnergy-0"
fresh RalvolixEnergy
cp META-INF/AIR/application.xml ../before.xml
check "the error path" "$(launch) $(cmp ../before.xml META-INF/AIR/application.xml && echo unchanged)" "RalvolixEnergy unchanged"

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
