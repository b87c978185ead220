#!/usr/bin/env bash
# Setup that the build does not do: installs the npm modules of the database stand-in
# (stubs/mongo) and makes the certificates that the program loads: the client certificate of
# MongoBase.OpenDatabase (clientcert.pfx), with the password that it names, the barcode key
# certificate of DatenbankKeyBarcode (barcodepublic.pfx), with the password of config/progopt.yml,
# and the PDF-signing certificate that Datenfunktionen.CreateUserFiles copies (pdfsign.pfx), with
# the password of config/pdfxlsxsign.yml and pdfdocxsign.yml. No private key is committed.
set -euo pipefail
cd "$(dirname "$0")"
(cd stubs/mongo && npm ci --no-audit --no-fund --loglevel=error)
make_pfx() {
  local file="$1" password="$2" name="$3"
  mkdir -p "$(dirname "$file")"
  [ -f "$file" ] && return
  local tmp
  tmp="$(mktemp -d)"
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=$name" \
    -keyout "$tmp/key.pem" -out "$tmp/cert.pem" 2>/dev/null
  # SHA1/3DES keeps the file readable by .NET Framework and Mono.
  openssl pkcs12 -export -in "$tmp/cert.pem" -inkey "$tmp/key.pem" -out "$file" \
    -passout "pass:$password" -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1
  rm -rf "$tmp"
}
make_pfx Rennorex.Schluesselverwaltung.Mongo/config/clientcert.pfx CERTIFICATE_PASSWORD_PLACEHOLDER "Schluesselverwaltung Client"
make_pfx Rennorex.Schluesselverwaltung.Datenbank/config/barcodepublic.pfx passwort "Schluesselverwaltung Barcode"
make_pfx Rennorex.Schluesselverwaltung.Datenbank/config/pdfsign.pfx CERT_PASSWORD "Schluesselverwaltung PDF"
