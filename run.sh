#!/usr/bin/env bash
# Starts the service's PostgreSQL (a private cluster on 127.0.0.1:5439, run as the postgres user) unless it runs,
# then "./run.sh test" builds and runs the tests, "./run.sh start" builds and starts the service.
set -euo pipefail
cd "$(dirname "$0")"
pgdir=/tmp/sara-postgres
pgbin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
if ! "$pgbin/pg_isready" -q -h 127.0.0.1 -p 5439; then
    mkdir -p "$pgdir" && chown postgres "$pgdir"
    [ -d "$pgdir/data" ] || su postgres -c "$pgbin/initdb -D $pgdir/data -A trust -U postgres" > /dev/null
    su postgres -c "$pgbin/pg_ctl -D $pgdir/data -o '-p 5439 -k $pgdir -c listen_addresses=127.0.0.1' -l $pgdir/log -w start"
fi
case "${1:-}" in
    test) dotnet test tests/Fenvato.SpanishResidenceValidation.Tests ;;
    start) dotnet build src && exec mono src/bin/Debug/net48/Fenvato.SpanishResidenceValidation.exe ;;
    *) echo "usage: $0 test|start" >&2; exit 2 ;;
esac
