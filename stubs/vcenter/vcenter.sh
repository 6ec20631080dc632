#!/usr/bin/env bash
# The vCenter Server stand-in: makes a self-signed certificate for localhost with openssl (once;
# not committed), trusts it for Mono with cert-sync --user, builds the stand-in and starts it.
#   vcenter.sh [--Name=value ...]               runs it in the foreground
#   vcenter.sh --background [--Name=value ...]  runs it in the background, returns once it listens
#   vcenter.sh --build-only                     stops after the build
# Settings (--Port=8443, --Inventory=..., --PageSize=...) default to appsettings.json.
set -euo pipefail
cd "$(dirname "$0")"
if [ ! -f localhost.pem ]; then
  # Mono's store files a certificate under its subject's hash: a subject of its own keeps a new
  # certificate from taking the place of an older one that cert-sync then removes.
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=localhost/OU=SDDCHub vCenter stand-in $(date +%s%N)" \
    -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" -keyout localhost-key.pem -out localhost.pem 2>/dev/null
fi
cert-sync --quiet --user localhost.pem
dotnet build --nologo -v q vcenter.csproj >/dev/null
case "${1:-}" in
  --build-only) exit 0 ;;
  --background)
    shift
    port=$(printf '%s\n' "$@" | sed -n 's/^--Port=//p')
    port=${port:-$(sed -n 's/.*"Port": *\([0-9]*\).*/\1/p' appsettings.json)}
    nohup dotnet bin/Debug/net10.0/vcenter.dll "$@" > vcenter.log 2>&1 &
    for _ in $(seq 100); do
      (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && exit 0
      sleep 0.2
    done
    echo "the vCenter stand-in did not start: see stubs/vcenter/vcenter.log" >&2
    exit 1 ;;
esac
exec dotnet bin/Debug/net10.0/vcenter.dll "$@"
