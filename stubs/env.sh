# Sourced from the project's root (`. stubs/env.sh`) by start.sh and the test command: puts the
# stand-ins for Windows and the phone in front of the program. stubs/registry/ and
# stubs/phones/ are run-time folders (git-ignored).
STUBS_DIR="$(pwd)/stubs"
export PATH="$STUBS_DIR:$PATH"
export MONO_IOMAP=all
export MONO_PATH="$STUBS_DIR/System.Management/bin/Debug/net48${MONO_PATH:+:$MONO_PATH}"
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$STUBS_DIR/registry}"
export STUB_PHONES="${STUB_PHONES:-$STUBS_DIR/phones}"
mkdir -p "$MONO_REGISTRY_PATH" "$STUB_PHONES"
