// Stand-in: replacement for the CRM server and the sign-in service used by the add-in.
// Serves both host names on 127.0.0.1:443 (TLS); state (tokens, templates) lives in memory only.
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;

// start.sh hands in the certificate and key it made.
var pem = X509Certificate2.CreateFromPemFile(Environment.GetEnvironmentVariable("CRM_CERT")!, Environment.GetEnvironmentVariable("CRM_KEY")!);
var cert = X509CertificateLoader.LoadPkcs12(pem.Export(X509ContentType.Pkcs12), null);

var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")),
    new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower })!;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, 443, l => l.UseHttps(cert)));
var app = builder.Build();

var gate = new object();
var deviceCodes = new HashSet<string>();
var refreshTokens = new HashSet<string>();
var accessTokens = new Dictionary<string, string>(); // access token -> its refresh token
var templates = new List<Template>();
var nextTemplateId = 800001;

string NewToken() => RandomNumberGenerator.GetHexString(40, lowercase: true);
Module? FindModule(string name) => data.Modules.FirstOrDefault(m => m.ApiName == name);
string[] Verbs = { "GET", "POST" };

// Parameters come from the form (when the request has a form content type) or else the query string.
async Task<string> P(HttpRequest req, string name)
{
    if (req.HasFormContentType)
    {
        var form = await req.ReadFormAsync();
        if (form.ContainsKey(name)) return form[name].ToString();
    }
    return req.Query[name].ToString();
}

// ---- Sign-in stand-in ----
app.MapMethods("/oauth/v3/device/code", Verbs, async (HttpRequest req) =>
{
    if (await P(req, "grant_type") != "device_request") return Results.Json(new { error = "invalid_request" });
    var userCode = RandomNumberGenerator.GetString("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", 8);
    var deviceCode = NewToken();
    lock (gate) deviceCodes.Add(deviceCode);
    // The device code is granted without anyone approving it and is never expired here, though the
    // reply says 600 seconds; in the OAuth device flow the server waits until the user approves
    // the code.
    return Results.Json(new { user_code = userCode, device_code = deviceCode, expires_in = 600 });
});

app.MapMethods("/oauth/v3/device/token", Verbs, async (HttpRequest req) =>
{
    var grant = await P(req, "grant_type");
    var code = await P(req, "code");
    lock (gate)
    {
        if (grant != "device_token" || !deviceCodes.Remove(code)) return Results.Json(new { error = "invalid_code" });
        var refresh = NewToken();
        var access = NewToken();
        refreshTokens.Add(refresh);
        accessTokens[access] = refresh;
        return Results.Json(new { access_token = access, refresh_token = refresh, expires_in = 3600 });
    }
});

app.MapMethods("/oauth/v2/token", Verbs, async (HttpRequest req) =>
{
    var grant = await P(req, "grant_type");
    var refresh = await P(req, "refresh_token");
    lock (gate)
    {
        if (grant != "refresh_token" || !refreshTokens.Contains(refresh)) return Results.Json(new { error = "invalid_code" });
        var access = NewToken();
        accessTokens[access] = refresh;
        return Results.Json(new { access_token = access, expires_in = 3600 });
    }
});

app.MapMethods("/oauth/v2/token/revoke", Verbs, async (HttpRequest req) =>
{
    var token = await P(req, "token");
    lock (gate)
    {
        refreshTokens.Remove(token);
        foreach (var a in accessTokens.Where(p => p.Value == token).Select(p => p.Key).ToList()) accessTokens.Remove(a);
    }
    return Results.Json(new { status = "success" });
});

// ---- CRM replacement ----
app.MapMethods("/crm/", Verbs, () => Results.Text("ok"));

var crm = app.MapGroup("/crm/v2").AddEndpointFilter(async (ctx, next) =>
{
    const string scheme = "Evdeza-oauthtoken ";
    var header = ctx.HttpContext.Request.Headers.Authorization.ToString();
    bool ok;
    // Only the token's presence is checked, so an access token here never expires despite
    // expires_in 3600, whereas an OAuth server refuses it once that time has passed.
    lock (gate) ok = header.StartsWith(scheme) && accessTokens.ContainsKey(header[scheme.Length..].Trim());
    return ok ? await next(ctx) : Results.Json(new { code = "INVALID_TOKEN" }, statusCode: 401);
});

crm.MapMethods("/users/current", Verbs, () =>
    Results.Json(new { users = new[] { new { id = data.User.Id, full_name = data.User.FullName, email = data.User.Email } } }));

// The stand-in never grants a licence.
crm.MapMethods("/licence", Verbs, () => Results.Json(new { licensed = false }));

crm.MapMethods("/settings/modules", Verbs, () =>
    Results.Json(new { modules = data.Modules.Select(m => new { api_name = m.ApiName, display_name = m.DisplayName }) }));

crm.MapMethods("/settings/fields", Verbs, async (HttpRequest req) =>
{
    var m = FindModule(await P(req, "module"));
    var fields = m?.Fields.Select(f => new { id = f.Id, display_name = f.DisplayName, module = m.ApiName, groupname = f.Groupname });
    return Results.Json(new { fields = fields ?? [] });
});

crm.MapMethods("/settings/custom_views", Verbs, async (HttpRequest req) =>
{
    var m = FindModule(await P(req, "module"));
    return Results.Json(new { custom_views = m?.Views.Select(v => new { id = v.Id, name = v.Name }) ?? [] });
});

crm.MapMethods("/records", Verbs, async (HttpRequest req) =>
{
    var m = FindModule(await P(req, "module"));
    var cvid = await P(req, "cvid");
    var view = m?.Views.FirstOrDefault(v => v.Id == cvid);
    if (m == null || view == null) return Results.Text("<records/>", "text/xml; charset=utf-8");
    var search = await P(req, "search");
    if (!int.TryParse(await P(req, "from"), out var from) || from < 1) from = 1;
    var rows = m.Records
        .Where(r => view.Field == null || m.Value(r, view.Field) == view.Value)
        .Where(r => search == "" || m.Name(r).Contains(search, StringComparison.OrdinalIgnoreCase))
        .Skip(from - 1).Take(50);
    var xml = new StringBuilder("<records>");
    foreach (var r in rows)
        xml.Append($"<record id=\"{SecurityElement.Escape(r[0])}\"><name>{SecurityElement.Escape(m.Name(r))}</name></record>");
    return Results.Text(xml.Append("</records>").ToString(), "text/xml; charset=utf-8");
});

crm.MapMethods("/mailmerge/templates", Verbs, async (HttpRequest req) =>
{
    var module = await P(req, "module");
    lock (gate)
        return Results.Json(new { templates = templates.Where(t => t.Module == module).Select(t => new { id = t.Id, file_name = t.FileName }).ToList() });
});

crm.MapMethods("/mailmerge/upload", Verbs, async (HttpRequest req) =>
{
    var module = await P(req, "module");
    var file = req.HasFormContentType ? (await req.ReadFormAsync()).Files["file"] : null;
    if (FindModule(module) == null || file == null) return Results.Json(new { code = "INVALID_DATA" });
    using var ms = new MemoryStream();
    await file.CopyToAsync(ms);
    lock (gate)
    {
        var inModule = templates.Where(t => t.Module == module).ToList();
        if (inModule.Any(t => t.FileName == file.FileName)) return Results.Json(new { code = "crm.mailmerge.file.exists" });
        if (inModule.Count >= 5) return Results.Json(new { code = "crm.mailmerge.total.exceed" });
        var id = (nextTemplateId++).ToString();
        templates.Add(new Template(id, module, file.FileName, ms.ToArray()));
        return Results.Json(new { status = "Success", id });
    }
});

crm.MapMethods("/mailmerge/download", Verbs, async (HttpRequest req) =>
{
    var id = await P(req, "id");
    Template? t;
    lock (gate) t = templates.FirstOrDefault(x => x.Id == id);
    return t == null ? Results.Json(new { code = "INVALID_DATA" })
                     : Results.Json(new { file_name = t.FileName, content = Convert.ToBase64String(t.Content) });
});

crm.MapMethods("/mailmerge/datasource", Verbs, async (HttpRequest req) =>
{
    var m = FindModule(await P(req, "module"));
    var ids = (await P(req, "ids")).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    var fields = (await P(req, "fields")).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    static string Cell(string s) => s.IndexOfAny([',', '"', '\r', '\n']) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
    var csv = new StringBuilder(string.Join(",", fields.Select(Cell)) + "\r\n");
    foreach (var id in ids)
    {
        var r = m?.Records.FirstOrDefault(x => x[0] == id);
        if (r != null) csv.Append(string.Join(",", fields.Select(f => Cell(m!.Value(r, f)))) + "\r\n");
    }
    return Results.Text(csv.ToString(), "text/csv; charset=utf-8", new UTF8Encoding(false));
});

app.Run();

record Data(User User, List<Module> Modules);
record User(string Id, string FullName, string Email);
record Field(string Id, string DisplayName, string Groupname);
record View(string Id, string Name, string? Field, string? Value);
record Template(string Id, string Module, string FileName, byte[] Content);

// A record is [id, value of Fields[0], value of Fields[1], ...].
record Module(string ApiName, string DisplayName, string[] NameFields, List<Field> Fields, List<View> Views, List<string[]> Records)
{
    public string Value(string[] record, string field)
    {
        var i = Fields.FindIndex(f => f.Id == field);
        return i >= 0 && i + 1 < record.Length ? record[i + 1] : "";
    }
    public string Name(string[] record) => string.Join(" ", NameFields.Select(f => Value(record, f)).Where(v => v != ""));
}
