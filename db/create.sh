#!/usr/bin/env bash
# Creates a fresh Daldadex database file in embedded mode (no server):
#   db/create.sh DBFILE [EXTRA.sql ...]
# runs CREATE DATABASE 'DBFILE' and db/schema.sql (next to this script), then each
# EXTRA.sql in order against the new database. Stops at the first SQL error and exits
# non-zero. Refuses to touch an existing DBFILE and removes nothing (after a failure the
# half-built file stays for inspection).
set -euo pipefail

if [ $# -lt 1 ]; then
    echo "usage: $0 DBFILE [EXTRA.sql ...]" >&2
    exit 2
fi

here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
db="$1"
shift

case "$db" in
    /*) ;;
    *) db="$(pwd)/$db" ;;
esac
if [ -e "$db" ]; then
    echo "$0: $db already exists" >&2
    exit 1
fi
for f in "$here/schema.sql" "$@"; do
    if [ ! -r "$f" ]; then
        echo "$0: cannot read $f" >&2
        exit 1
    fi
done

# A quote in the path is doubled for the SQL string literal.
db_sql="${db//\'/\'\'}"

{
    echo "SET BAIL ON;"
    echo "SET NAMES UTF8;"
    echo "CREATE DATABASE '$db_sql' USER 'SYSDBA' PASSWORD 'masterkey' DEFAULT CHARACTER SET UTF8;"
    cat "$here/schema.sql"
} | isql-fb -q -bail || {
    echo "$0: schema.sql failed; $db is left as it is" >&2
    exit 1
}

for f in "$@"; do
    isql-fb -q -bail -ch UTF8 -user SYSDBA -password masterkey -i "$f" "$db" || {
        echo "$0: $f failed; $db is left as it is" >&2
        exit 1
    }
done
