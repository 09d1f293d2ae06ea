#!/bin/bash
# Builds and starts the site, tests it with curl, then stops what it started.
cd "$(dirname "$0")"
./run.sh & site=$!
trap 'kill $site; wait $site' EXIT
url=http://127.0.0.1:8080
for i in $(seq 60); do case $(curl -s -o /dev/null -w %{http_code} $url/) in 000|502) sleep 1;; *) break;; esac; done
tmp=$(mktemp -d); printf '\xff\xd8jpeg' >$tmp/a.jpg; echo text >$tmp/a.txt
avatar=src/SyteNix.Example13/upload/avatar; rm -f $avatar/[78]_a.*
passed=0 failed=0
check() { # name, expected "status body", curl arguments
  local name=$1 want=$2; shift 2
  local got=$(curl -s -w ' %{http_code}' "$@")
  if [[ "${got##* } ${got% *}" == $want ]]; then passed=$((passed+1)); else failed=$((failed+1)); echo "FAIL $name: $got"; fi
}
check "upload page" '200 *action="/Ajax/Upload"*name="userId"*name="Filedata"*' $url/
check "image saved" '200 上传成功' -F userId=7 -F Filedata=@$tmp/a.jpg $url/Ajax/Upload
[ -f $avatar/7_a.jpg ] || { failed=$((failed+1)); echo "FAIL image not in $avatar"; }
check "not an image" '500 图片非法' -F userId=7 -F Filedata=@$tmp/a.txt $url/Ajax/Upload
[ ! -e $avatar/7_a.txt ] || { failed=$((failed+1)); echo "FAIL non-image kept"; }
check "user id kept to its folder" '200 上传成功' -F userId=../8 -F Filedata=@$tmp/a.jpg $url/Ajax/Upload
[ -f $avatar/8_a.jpg ] || { failed=$((failed+1)); echo "FAIL image not in $avatar"; }
check "server page refused" '500 图片非法' -F userId=7 -F "Filedata=@$tmp/a.jpg;filename=a.aspx" $url/Ajax/Upload
[ ! -e $avatar/7_a.aspx ] || { failed=$((failed+1)); echo "FAIL server page kept"; }
check "no file" '500 图片上传失败' -F userId=7 $url/Ajax/Upload
check "no user" '200 系统检测到你未登录!请登录后再操作' -F Filedata=@$tmp/a.jpg $url/Ajax/Upload
rm -r $tmp
echo "$passed passed, $failed failed"
[ $failed = 0 ]
