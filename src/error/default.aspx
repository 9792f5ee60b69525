<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Error - Medical administration</title></head>
<body style="font-family: sans-serif">
    <h1>Something went wrong</h1>
    <p>The error has been logged. <a href="/">Back to the start page</a></p>
</body>
</html>
