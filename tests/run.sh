#!/usr/bin/env bash
# Builds everything and runs all the tests (README's test command). The tests run under Xvfb,
# with the virtual cable's LD_PRELOAD library (stubs/vcable), inside a network namespace of their
# own where only loopback exists, so nothing they send can leave and UDP multicast works.
# Needs root (unshare -n), mono-devel, xvfb, xauth, socat, gcc and iproute2.
set -e
cd "$(dirname "$0")/.."
bash stubs/vcable/vcable.sh build
dotnet build tests/TTL2ETHTest.Tests
status=0
unshare -n sh -c 'ip link set lo up && ip link set lo multicast on && ip route add 224.0.0.0/4 dev lo &&
  MONO_IOMAP=all LD_PRELOAD="$PWD/stubs/vcable/libptyioctl.so" \
  xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test --no-build tests/TTL2ETHTest.Tests' || status=$?
# the tests' virtual cables
pkill -f "link=/tmp/ttl2eth-test-tty" || true
exit $status
