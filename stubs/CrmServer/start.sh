#!/usr/bin/env bash
# Stand-in: starts the replacement for the CRM server and the sign-in service used by the add-in
# on 127.0.0.1:443 (crm.evdeza.com, accounts.evdeza.com) with a self-signed, locally trusted certificate.
set -euo pipefail
cd "$(dirname "$0")"
URL=https://crm.evdeza.com/crm/

CERT=/usr/local/share/ca-certificates/evdeza-stand-in.crt
KEY=/etc/ssl/private/evdeza-stand-in.key
# Made and trusted once per machine: Mono keeps trusting the first certificate it took for these names.
if [ ! -f "$CERT" ] || [ ! -f "$KEY" ]; then
  mkdir -p /etc/ssl/private
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=crm.evdeza.com" \
    -keyout "$KEY" -out "$CERT" \
    -addext "subjectAltName=DNS:crm.evdeza.com,DNS:accounts.evdeza.com" \
    -addext "basicConstraints=critical,CA:TRUE" \
    -addext "keyUsage=critical,digitalSignature,keyEncipherment,keyCertSign" \
    -addext "extendedKeyUsage=serverAuth"
  update-ca-certificates >/dev/null 2>&1
fi

LINE="127.0.0.1 accounts.evdeza.com crm.evdeza.com"
grep -qxF "$LINE" /etc/hosts || echo "$LINE" >> /etc/hosts

# A fresh start each time, so every run begins with the data file's state.
pkill -f "CrmServer.dll" || true
while pgrep -f "CrmServer.dll" >/dev/null; do sleep 0.2; done
dotnet build -nologo -v q
mkdir -p obj
CRM_CERT="$CERT" CRM_KEY="$KEY" \
  setsid nohup dotnet bin/Debug/net10.0/CrmServer.dll >obj/server.log 2>&1 </dev/null &

for _ in $(seq 60); do
  if curl -fsS --max-time 3 -o /dev/null "$URL" 2>/dev/null; then echo "Stand-in CRM server answers at $URL"; exit 0; fi
  sleep 1
done
echo "Stand-in CRM server did not answer; see $PWD/obj/server.log" >&2
exit 1
