#!/usr/bin/env bash
# ./site.sh start: installs what is missing, sets up the database, builds and serves the site at
#                  http://127.0.0.1:8080/ (fastcgi-mono-server4 behind nginx), and leaves it running.
# ./site.sh test:  the same, then runs the tests against it and stops what it started.
# ./site.sh stop:  stops the site.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
RUN=$ROOT/.run
PORT=8080

install_missing() {
    local missing=()
    for p in mono-complete mono-fastcgi-server4 nginx-light postgresql curl; do
        dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update
        apt-get install -y "${missing[@]}"
    fi
}

start_database() {
    local version
    version=$(ls /etc/postgresql | sort -n | tail -1)
    if ! pg_lsclusters -h | awk '{print $4}' | grep -q online; then
        pg_ctlcluster "$version" main start
        touch "$RUN/started-postgresql"
    fi
    runuser -u postgres -- psql -qtc "SELECT 1 FROM pg_roles WHERE rolname = 'selrania'" | grep -q 1 ||
        runuser -u postgres -- psql -qc "CREATE ROLE selrania LOGIN PASSWORD 'selrania'"
    runuser -u postgres -- psql -qtc "SELECT 1 FROM pg_database WHERE datname = 'selrania'" | grep -q 1 ||
        runuser -u postgres -- psql -qc "CREATE DATABASE selrania OWNER selrania"
    for f in src/App_Data/schema.sql src/App_Data/sample.sql; do
        PGPASSWORD=selrania PGOPTIONS="-c client_min_messages=warning" psql -q -v ON_ERROR_STOP=1 -h localhost -U selrania -d selrania -f "$f"
    done
}

start_site() {
    stop_site
    dotnet build src/SelraNia.Web.Views.Rich.csproj -nologo -v q
    cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log $RUN/nginx-access.log;
    client_body_temp_path $RUN;
    fastcgi_temp_path $RUN;
    server {
        listen 127.0.0.1:$PORT;
        location / {
            root $ROOT/src;
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
    nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"
    nohup nginx -c "$RUN/nginx.conf" > "$RUN/nginx.log" 2>&1 &
    for _ in $(seq 1 120); do
        curl -s -o /dev/null "http://127.0.0.1:$PORT/ShowLoadPage.aspx" && return 0
        sleep 1
    done
    echo "The site did not answer; see $RUN/fastcgi.log" >&2
    return 1
}

stop_site() {
    for f in "$RUN/nginx.pid" "$RUN/fastcgi.pid"; do
        [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null || true
        rm -f "$f"
    done
}

mkdir -p "$RUN"
case "${1:-}" in
    start)
        install_missing; start_database; start_site
        echo "Serving http://127.0.0.1:$PORT/ (./site.sh stop to stop it)";;
    test)
        install_missing; start_database
        dotnet build tests/SelraNia.Web.Views.Rich.Tests.csproj -nologo -v q
        start_site
        status=0
        SITE_URL="http://127.0.0.1:$PORT/" dotnet test tests/SelraNia.Web.Views.Rich.Tests.csproj --no-build -nologo || status=$?
        stop_site
        if [ -f "$RUN/started-postgresql" ]; then
            pg_ctlcluster "$(ls /etc/postgresql | sort -n | tail -1)" main stop
            rm -f "$RUN/started-postgresql"
        fi
        exit $status;;
    stop)
        stop_site;;
    *)
        echo "usage: $0 start|test|stop" >&2; exit 2;;
esac
