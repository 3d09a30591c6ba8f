#!/bin/bash
# Starts the stand-ins that Rc_lsCL needs on this machine, each only when it is not running yet:
#   PostgreSQL with the ORCA stand-in schema (orca_schema.sql) as role and database "orca",
#   the login servlet stand-in (login_server.py, HTTPS on 443, its certificate in ~/.rc_lscl
#   trusted by Mono),
#   S3 from moto's server on port 5000 with the bucket "rc-lscl".
# The TCP server stand-in (tcp_server.py) is started by run.sh and by the tests themselves.
# usage: services.sh RUN_FOLDER
set -e
STUBS=$(cd "$(dirname "$0")" && pwd)
RUN=$1
mkdir -p "$RUN"

listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
wait_for() { for _ in $(seq 1 50); do listening "$1" && return 0; sleep 0.2; done; echo "port $1 did not open" >&2; return 1; }

# PostgreSQL
if ! listening 5432; then
    # a server killed without a shutdown leaves its socket lock behind, naming a process that may
    # linger unreaped; the new server would take it for a running one and refuse to start
    rm -f /var/run/postgresql/.s.PGSQL.5432.lock
    service postgresql start >/dev/null
    wait_for 5432
fi
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='orca'\"" | grep -q 1 \
    || su postgres -c "psql -qc \"CREATE ROLE orca LOGIN PASSWORD 'orca'\""
su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='orca'\"" | grep -q 1 \
    || su postgres -c "createdb -O orca orca"
PGPASSWORD=orca psql -q -h localhost -U orca -d orca -f "$STUBS/orca_schema.sql" >/dev/null 2>&1

# the login servlet stand-in over HTTPS; one certificate for the machine, since Mono's store
# keeps one certificate per subject
CERT=$HOME/.rc_lscl
if [ ! -f "$CERT/cert.pem" ]; then
    mkdir -p "$CERT"
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
        -addext subjectAltName=DNS:localhost -keyout "$CERT/key.pem" -out "$CERT/cert.pem" 2>/dev/null
fi
cert-sync --quiet --user "$CERT/cert.pem" >/dev/null
if ! listening 443; then
    nohup python3 "$STUBS/login_server.py" "$STUBS/users.tsv" "$CERT/cert.pem" "$CERT/key.pem" 443 \
        >"$RUN/login_server.log" 2>&1 &
    wait_for 443
fi

# S3
if ! listening 5000; then
    nohup python3 -m moto.server -H 127.0.0.1 -p 5000 >"$RUN/moto.log" 2>&1 &
    wait_for 5000
fi
python3 -c "import urllib.request as u; u.urlopen(u.Request('http://127.0.0.1:5000/rc-lscl', method='PUT'))"
