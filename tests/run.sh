#!/bin/bash
# Builds src/, stubs/, host/ and the tests, then runs the tests against the in-process ApiServer
# stand-in, with the proxy and certificate settings pointing the app's own URLs at it.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/birthData.Tests -nologo -v q -clp:ErrorsOnly
export API_PORT=${API_PORT:-18787} SMTP_PORT=${SMTP_PORT:-587}
export SSL_CERT_FILE=$(mktemp -d)/apiserver-ca.pem
export http_proxy=http://127.0.0.1:$API_PORT https_proxy=http://127.0.0.1:$API_PORT no_proxy=
# the OTP mail goes to the mail host the app names: point it at this machine
grep -q "smtp.gmail.com" /etc/hosts || echo "127.0.0.1 smtp.gmail.com" >> /etc/hosts
dotnet test tests/birthData.Tests --no-build -nologo "$@"
