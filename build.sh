#!/usr/bin/env bash
# Installs what is needed, starts MariaDB with the report service's schema, builds everything
# (the example too) and runs the tests.
set -e
cd "$(dirname "$0")"
apt-get update
DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mariadb-server
printf '[mysqld]\nlower_case_table_names=1\n' > /etc/mysql/mariadb.conf.d/99-garbetia.cnf
service mariadb restart
mysql < stubs/ReportService/schema.sql
export EXCEL_DRIVE_C="$PWD"
dotnet build example/Example.csproj
dotnet test tests/GARBETIA.Tests.csproj
