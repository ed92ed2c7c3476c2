// Stand-in for the game's puzzle server (ServerInteractions.postPage): keeps puzzles in memory and answers
// with the encrypted reply that ServerInteractions.DecryptResultToString reads.
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using DataContracts;

var builder = WebApplication.CreateBuilder(args);
string urls = builder.Configuration["urls"];
if (string.IsNullOrEmpty(urls)) builder.WebHost.UseUrls(urls = "http://127.0.0.1:5080");
var store = new PuzzleStore(Environment.GetEnvironmentVariable("PUZZLE_SERVER_DATA"));
var app = builder.Build();
// Any path, any method: the form field "Data" holds the SendDataPuzzle JSON the game posts.
app.Run(async ctx =>
{
    ReturnData reply;
    try
    {
        string data = ctx.Request.HasFormContentType ? (await ctx.Request.ReadFormAsync())["Data"].ToString() : null;
        reply = string.IsNullOrEmpty(data) ? PuzzleStore.Failure() : store.Handle(Json.Read<SendDataPuzzle>(data));
    }
    catch (Exception e) when (e is JsonException or InvalidDataException or IOException or NotSupportedException)
    {
        app.Logger.LogWarning("Bad request: {Message}", e.Message);
        reply = PuzzleStore.Failure();
    }
    ctx.Response.ContentType = "application/json";
    await ctx.Response.WriteAsync(Reply.Encrypt(reply));
});
app.Run();

class PuzzleStore
{
    readonly List<PuzzleData> puzzles = new();
    readonly string folder;
    int nextId = 1;

    public PuzzleStore(string folder)
    {
        if (string.IsNullOrEmpty(folder)) return;
        this.folder = folder;
        Directory.CreateDirectory(folder);
        foreach (string file in Directory.GetFiles(folder, "puzzle-*.json"))
            puzzles.Add(Json.Read<PuzzleData>(File.ReadAllText(file)));
        puzzles.Sort((a, b) => a.ID.CompareTo(b.ID));
        if (puzzles.Count > 0) nextId = puzzles[^1].ID + 1;
    }

    public static ReturnData Failure() => new() { ErrType = ErrorType.Failure, ReturnString = "-1" };
    static ReturnData Success(string s) => new() { ErrType = ErrorType.Success, ReturnString = s };

    public ReturnData Handle(SendDataPuzzle sd)
    {
        lock (puzzles)
        {
            return sd?.RequestTypePuzzle switch
            {
                RequestTypePuzzle.UploadPuzzle => Upload(Json.Read<PuzzleData>(sd.Payload)),
                RequestTypePuzzle.RequestPuzzleList => List(Json.Read<PuzzleRequest>(sd.Payload)),
                RequestTypePuzzle.MapPuzzleToGameObject => Map(Json.Read<PuzzleData>(sd.Payload)),
                _ => Failure(),
            };
        }
    }

    ReturnData Upload(PuzzleData pd)
    {
        if (pd == null) return Failure();
        pd.ID = nextId++;
        puzzles.Add(pd);
        Save(pd);
        return Success(pd.ID.ToString());
    }

    // The game reads ReturnString back as List<PuzzleData>, or "-1" for none.
    ReturnData List(PuzzleRequest pr)
    {
        if (pr == null) return Failure();
        var hits = puzzles.Where(p => Matches(pr, p)).ToList();
        return Success(hits.Count == 0 ? "-1" : Json.Write(hits));
    }

    // WebInteractions.MapPuzzle also sends a user name and password (in PowerupsRecord/RotationsRecord);
    // the stand-in does not check them.
    ReturnData Map(PuzzleData pd)
    {
        PuzzleData kept = pd == null ? null : puzzles.Find(p => p.ID == pd.ID);
        if (kept == null) return Failure();
        kept.PuzzlePackName = pd.PuzzlePackName;
        kept.PuzzleNumber = pd.PuzzleNumber;
        Save(kept);
        return Success(kept.ID.ToString());
    }

    void Save(PuzzleData pd)
    {
        if (folder != null) File.WriteAllText(Path.Combine(folder, $"puzzle-{pd.ID}.json"), Json.Write(pd));
    }

    // Empty or "All" matches everything; 0 for MaxID, ColCount or RowCount means no limit (the pickers' "0").
    static bool Matches(PuzzleRequest r, PuzzleData p) =>
        (IsAll(r.DifficultyLevel) || Same(r.DifficultyLevel, p.Difficulty))
        && MatchesAssigned(r.AssignedToGame, p)
        && p.ID >= r.MinID && (r.MaxID <= 0 || p.ID <= r.MaxID)
        && (r.ColCount <= 0 || p.Columns == r.ColCount)
        && (r.RowCount <= 0 || p.Rows == r.RowCount);

    // "Assigned" = mapped to a pack (uploads come with pack name "Unknown").
    static bool MatchesAssigned(string wanted, PuzzleData p)
    {
        bool assigned = !string.IsNullOrEmpty(p.PuzzlePackName) && !Same(p.PuzzlePackName, "Unknown");
        if (IsAll(wanted)) return true;
        if (Same(wanted, "Assigned")) return assigned;
        return !Same(wanted, "Unassigned") || !assigned;
    }

    static bool IsAll(string v) => string.IsNullOrWhiteSpace(v) || Same(v, "All");
    static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
}

static class Json
{
    // Enums as names or numbers, case-insensitive names, unknown members ignored; byte[] as base64.
    static readonly JsonSerializerOptions Options = new()
    {
        PropertyNameCaseInsensitive = true,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, // plain " rather than \u0022; no HTML here
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        Converters = { new JsonStringEnumConverter() },
    };
    public static T Read<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    public static string Write<T>(T value) => JsonSerializer.Serialize(value, Options);
}

// The encoder ServerInteractions.Encrypt describes: Payload = IV + AES-CBC(PKCS7) of [SHA-256(plain) + plain],
// key = PBKDF2-HMAC-SHA1(password, Salt, 129 iterations); plain = JSON ReturnData.
static class Reply
{
    // Must match ServerInteractions.password.
    const string Password = "YOUR_SHARED_PASSWORD";

    public static string Encrypt(ReturnData rd)
    {
        byte[] plain = Encoding.UTF8.GetBytes(Json.Write(rd));
        byte[] salt = RandomNumberGenerator.GetBytes(10);
        using Aes aes = Aes.Create();
        aes.Key = Rfc2898DeriveBytes.Pbkdf2(Password, salt, 129, HashAlgorithmName.SHA1, aes.KeySize / 8);
        aes.GenerateIV();
        byte[] body = [.. SHA256.HashData(plain), .. plain];
        byte[] cipher = aes.EncryptCbc(body, aes.IV, PaddingMode.PKCS7);
        return Json.Write(new EncryptedData { Salt = salt, Payload = [.. aes.IV, .. cipher] });
    }
}
