#!/usr/bin/env bash
# Installs what is missing and starts what the service needs, all on loopback: the RabbitMQ
# broker (Debian's rabbitmq-server, TLS on 5671 with a certificate for localhost whose CA is
# added to the system's trust store), the SQL Server stand-in (TDS on 14330) and the
# onboarding-server stand-in (HTTP on 5080). Running it again does no harm.
set -euo pipefail
cd "$(dirname "$0")/.."
export DOTNET_ROLL_FORWARD=Major DEBIAN_FRONTEND=noninteractive
STATE=/var/lib/cloudsync-standins
mkdir -p "$STATE"

listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
wait_for() { for _ in $(seq 1 120); do listening "$1" && return 0; sleep 0.5; done; echo "nothing listens on $1" >&2; return 1; }

need=()
command -v rabbitmq-server >/dev/null || need+=(rabbitmq-server)
command -v tsql >/dev/null || need+=(freetds-bin)
command -v openssl >/dev/null || need+=(openssl)
command -v curl >/dev/null || need+=(curl)
command -v update-ca-certificates >/dev/null || need+=(ca-certificates)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  apt-get install -y -qq "${need[@]}" >/dev/null
fi

# Broker certificate: a CA of our own, trusted by the system, and a server certificate for localhost.
TLS=/etc/rabbitmq/tls
if [ ! -f "$TLS/server.pem" ]; then
  mkdir -p "$TLS"
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=Cloud Sync stand-in CA" \
    -keyout "$TLS/ca.key" -out "$TLS/ca.pem" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=localhost" -keyout "$TLS/server.key" -out "$TLS/server.csr" 2>/dev/null
  printf 'subjectAltName=DNS:localhost,IP:127.0.0.1\nextendedKeyUsage=serverAuth\n' > "$TLS/ext.cnf"
  openssl x509 -req -in "$TLS/server.csr" -CA "$TLS/ca.pem" -CAkey "$TLS/ca.key" -CAcreateserial -days 3650 \
    -extfile "$TLS/ext.cnf" -out "$TLS/server.pem" 2>/dev/null
  chown -R rabbitmq:rabbitmq "$TLS"
fi
if ! cmp -s "$TLS/ca.pem" /usr/local/share/ca-certificates/cloudsync-standin-ca.crt; then
  cp "$TLS/ca.pem" /usr/local/share/ca-certificates/cloudsync-standin-ca.crt
  update-ca-certificates >/dev/null
fi

cat > /etc/rabbitmq/rabbitmq.conf <<EOF
listeners.tcp.default = 127.0.0.1:5672
listeners.ssl.default = 127.0.0.1:5671
ssl_options.cacertfile = $TLS/ca.pem
ssl_options.certfile = $TLS/server.pem
ssl_options.keyfile = $TLS/server.key
ssl_options.verify = verify_none
ssl_options.fail_if_no_peer_cert = false
management.tcp.ip = 127.0.0.1
management.tcp.port = 15672
EOF
echo '[rabbitmq_management].' > /etc/rabbitmq/enabled_plugins

if ! listening 5671; then
  rabbitmq-server -detached >/dev/null 2>&1 || true
  wait_for 5671
  rabbitmqctl await_startup >/dev/null
fi
wait_for 15672

# The virtual host, user and exchange that appsettings.json names, and a queue bound to the
# exchange so that what the service publishes can be read back.
rabbitmqctl add_vhost cloudsync >/dev/null 2>&1 || true
rabbitmqctl add_user cloudsync cloudsync-secret >/dev/null 2>&1 || true
rabbitmqctl set_user_tags cloudsync administrator >/dev/null
rabbitmqctl set_permissions -p cloudsync cloudsync '.*' '.*' '.*' >/dev/null
api() { curl -sf -u cloudsync:cloudsync-secret -H 'content-type: application/json' -X "$1" "http://127.0.0.1:15672/api/$2" -d "$3" >/dev/null; }
api PUT exchanges/cloudsync/cloudsync '{"type":"topic","durable":true}'
api PUT queues/cloudsync/cloudsync-inbox '{"durable":true}'
api POST bindings/cloudsync/e/cloudsync/q/cloudsync-inbox '{"routing_key":"#"}'

# The stand-ins, built once and started in the background; their output goes to $STATE.
if ! listening 14330; then
  dotnet build stubs/SqlServerStandIn -v q -nologo >/dev/null
  nohup stubs/SqlServerStandIn/bin/Debug/net8.0/SqlServerStandIn 14330 > "$STATE/sqlserver.log" 2>&1 &
  wait_for 14330
fi
if ! listening 5080; then
  dotnet build stubs/OnboardingStandIn -v q -nologo >/dev/null
  nohup stubs/OnboardingStandIn/bin/Debug/net8.0/OnboardingStandIn 5080 "$PWD/stubs/OnboardingStandIn/site" > "$STATE/onboarding.log" 2>&1 &
  wait_for 5080
fi
echo "broker on 5671 (management 15672), SQL Server stand-in on 14330, onboarding stand-in on 5080; logs in $STATE"
