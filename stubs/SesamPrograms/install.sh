#!/bin/sh
# Stand-in for the Sesam programs (see Program.cs): lays out the built SesamPrograms stand-in in
# the folder the Application Version Manager stand-in searches (SESAM_AVM_FOLDER):
#   <folder>/<application>/<version>/<executable>
# each executable a small script that runs the stand-in under that program's name.
# Usage: install.sh <folder> [<path of SesamPrograms.dll>]
set -e
folder="$1"
dll="${2:-$(cd "$(dirname "$0")" && pwd)/bin/Debug/net10.0/SesamPrograms.dll}"
for entry in Wajac:Wajac Sestra:Sestra Splice:Splice Splice:gensod Framework:Framework \
             Wasim:Wasim_Setup Wasim:Wasim_Solve Wasim:Wasim_Snapshots Wasim:Wasim_Stru SesamCore:score Wadam:Wadam; do
  application="${entry%%:*}"
  executable="${entry#*:}"
  case "$application" in SesamCore) version=4.1.0 ;; Wadam) version=10.4.0 ;; Sestra) version=10.9.0 ;; *) version=10.0.0 ;; esac
  mkdir -p "$folder/$application/$version"
  printf '#!/bin/sh\nexec dotnet "%s" %s "$@"\n' "$dll" "$executable" > "$folder/$application/$version/$executable"
  chmod +x "$folder/$application/$version/$executable"
done
