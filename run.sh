#!/bin/bash
# Builds Rc_lsCL, starts the stand-ins it needs (stubs/) and then the program under Mono;
# "bash run.sh test" runs the tests instead. Installs what this machine lacks first.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
HOME_FOLDER=$RUN/home

need=""
for pkg in mono-complete xvfb xauth postgresql openssl gcc; do
    dpkg -s "$pkg" >/dev/null 2>&1 || need="$need $pkg"
done
if [ -n "$need" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi

bash stubs/services.sh "$RUN"
export MONO_IOMAP=all AWS_ACCESS_KEY_ID=stand-in AWS_SECRET_ACCESS_KEY=stand-in AWS_REGION=us-east-1

if [ "$1" = test ]; then
    # the tests start their own TCP server stand-in on the same port
    pkill -f "$ROOT/stubs/tcp_server.py" || true
    dotnet build tests/Rc_lsCL.Tests -c Release -nologo -v q
    exec xvfb-run -a dotnet test tests/Rc_lsCL.Tests -c Release --no-build -nologo
fi

dotnet build src -c Release -nologo -v q
# this machine's settings: the home folder, the password and S3 in the config, the rest in cl_env.ini
set_setting() {
    sed -i "/<setting name=\"$1\"/{n;s#<value>.*</value>#<value>$2</value>#}" src/bin/Rc_lsCL.exe.config
}
set_setting HomeFolderPath "$HOME_FOLDER"
set_setting LogNM "$HOME_FOLDER/Log/CL_log.log"
set_setting UserPassword pass01
set_setting S3ServiceUrl http://localhost:5000
mkdir -p "$HOME_FOLDER"
[ -f "$HOME_FOLDER/cl_env.ini" ] || cat >"$HOME_FOLDER/cl_env.ini" <<INI
[Main]
UserId=user01
WebUrl=localhost
WebCmd=sensible-browser
LogWrite=TRUE
[Orca]
OrcaDbSvr=localhost
OrcaDbUser=orca
OrcaDbPass=orca
OrcaDbName=orca
INI
pgrep -f "$ROOT/stubs/tcp_server.py" >/dev/null || \
    nohup python3 "$ROOT/stubs/tcp_server.py" "$ROOT/stubs/users.tsv" "$RUN/tcp_server" >"$RUN/tcp_server.log" 2>&1 &
if [ -n "$DISPLAY" ]; then
    exec mono src/bin/Rc_lsCL.exe
fi
exec xvfb-run -a mono src/bin/Rc_lsCL.exe
