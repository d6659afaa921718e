#!/bin/bash
# Each job as a user does it: lines typed into the host, its last screen and standard error matched.
cd "$(dirname "$0")/.." && set -o pipefail
X=src/Prototypes/SilverlightDynamicXap T=$(mktemp -d) pass=0 fail=0
for p in DynamicXap_CS DynamicXapDataGrid_CS; do dotnet build -v q $X/$p/$p || exit 1; done
cp $X/ClientBin/DynamicXap_CS.xap $T
check() {
  if s=$(printf "$2" | dotnet run --no-build --project stubs/Silverlight -- ${4:-$X/ClientBin}/DynamicXap_CS.xap 2>$T/err |
    awk '/^Page/{s=""} {$1=$1; s=s $0 " "} END{printf "%s", s}' && tr '\n' ' ' <$T/err) && [[ $s == $3 ]]
  then ((pass++)); else ((fail++)); echo "FAIL: $1: $s"; fi
}
check start 'LastNameSearch=abc\n' '*TextBox LastNameSearch abc Button Search StackPanel panel1 '
check search 'LastNameSearch=ROW\nclick Search\n' '*DataGrid | 1 | Sam *| 3 | Samuel | Rowan | http://rowan.example/blog/ | '
check 'search again' 'LastNameSearch=rowan\nclick Search\nLastNameSearch=carter\nclick Search\n' '*panel1 Page Grid LayoutRoot DataGrid | 4 | Alex | Carter | http://carter.example/blogs/alex | '
check 'missing XAP' 'click Search\nLastNameSearch=again\n' '*again Button Search StackPanel panel1 throw new Error(\"Unhandled Error in Silverlight 2 Application *' $T
echo "$pass passed, $fail failed"
[ $fail = 0 ]
