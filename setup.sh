#!/usr/bin/env bash
# Setup that the build does not do: installs the npm modules of the database stand-in
# (stubs/mongo) and makes the client certificate that MongoBase.OpenDatabase loads
# (clientcert.pfx, with the password that MongoBase names). No private key is committed.
set -euo pipefail
cd "$(dirname "$0")"
(cd stubs/mongo && npm ci --no-audit --no-fund --loglevel=error)
certs=011_RennorexSchluesselverwaltungMong/config
mkdir -p "$certs"
if [ ! -f "$certs/clientcert.pfx" ]; then
  tmp="$(mktemp -d)"
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=Schluesselverwaltung Client" \
    -keyout "$tmp/key.pem" -out "$tmp/cert.pem" 2>/dev/null
  # SHA1/3DES keeps the file readable by .NET Framework and Mono.
  openssl pkcs12 -export -in "$tmp/cert.pem" -inkey "$tmp/key.pem" -out "$certs/clientcert.pfx" \
    -passout pass:CERTIFICATE_PASSWORD_PLACEHOLDER -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1
  rm -rf "$tmp"
fi
