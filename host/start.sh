#!/bin/bash
# Starts the web-service stand-in (stubs/ApiServer) and the stand-in phone (host/) with the proxy and
# certificate settings that point the app's own URLs at it. Type commands at the prompt.
set -e
cd "$(dirname "$0")/.."
dotnet build host -nologo -v q -clp:ErrorsOnly
dotnet build stubs/ApiServer -nologo -v q -clp:ErrorsOnly
export API_PORT=${API_PORT:-8787} SMTP_PORT=${SMTP_PORT:-587}
export SSL_CERT_FILE=${SSL_CERT_FILE:-$PWD/.run/apiserver-ca.pem} API_DATA=${API_DATA:-$PWD/.run/apiserver-data.json}
mkdir -p .run && rm -f "$SSL_CERT_FILE"
grep -q "smtp.gmail.com" /etc/hosts || echo "127.0.0.1 smtp.gmail.com" >> /etc/hosts
dotnet stubs/ApiServer/bin/Debug/net10.0/ApiServer.dll > .run/apiserver.log 2>&1 &
server=$!
trap 'kill $server' EXIT
while [ ! -s "$SSL_CERT_FILE" ]; do sleep 0.2; done
export http_proxy=http://127.0.0.1:$API_PORT https_proxy=http://127.0.0.1:$API_PORT no_proxy=
BIRTHDATA_HOME=${BIRTHDATA_HOME:-$PWD/.run/phone} dotnet host/bin/Debug/net10.0/birthData.Host.dll
