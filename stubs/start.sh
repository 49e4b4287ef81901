#!/usr/bin/env bash
# Starts the app on the phone stand-in, with the stand-in of the image API and the bucket
# (stubs/ImageApi) on this machine and the app's settings pointing at it.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build ArtImageGenerator.sln --nologo -v quiet
device=${PHONE_DEVICE:-device}
mkdir -p "$device"
address=http://127.0.0.1:${IMAGE_API_PORT:-5280}
dotnet run --no-build --project stubs/ImageApi -- --urls "$address" --files "$device/image-api" >> "$device/image-api.log" 2>&1 &
trap 'kill $!' EXIT
export ART_IMAGE_API=$address ART_IMAGE_STORAGE=$address PHONE_DEVICE=$device
dotnet run --no-build --project stubs/Phone
