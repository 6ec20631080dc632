// Stand-in for vCenter Server's SOAP endpoint: vCenter commands other machines and is not
// rebuilt. This plain server answers the urn:vim25 operations that SDDCHub calls over HTTPS on
// localhost, from an inventory file in the same wire form; settings: Port, Certificate,
// CertificateKey, Inventory, PageSize (appsettings.json or --Name=value).
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

var builder = WebApplication.CreateBuilder(args);
var settings = builder.Configuration;
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ListenLocalhost(settings.GetValue<int>("Port"),
    listen => listen.UseHttps(X509Certificate2.CreateFromPemFile(settings["Certificate"]!, settings["CertificateKey"]))));
var app = builder.Build();
var vcenter = new Inventory(XDocument.Load(settings["Inventory"]!), settings.GetValue<int>("PageSize"));
app.MapPost("/sdk", async context =>
{
    var request = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
    var client = context.Connection.RemoteIpAddress?.ToString() ?? "";
    var (status, answer) = vcenter.Answer(request, client, context.Request.Headers.UserAgent.ToString());
    context.Response.StatusCode = status;
    context.Response.ContentType = "text/xml; charset=utf-8";
    await context.Response.WriteAsync(answer.ToString(SaveOptions.DisableFormatting));
});
app.Run();
