// Stand-in for the hosted image-generation API and the S3 bucket the app uploads photos to. It does
// the work from what it is sent: generation is queued and takes time for each inference step, the
// picture is painted in colours taken from the prompt (and kept away from those of the negative
// prompt), image-to-image blends that picture into the fetched init image by prompt_strength, and
// super resolution scales the fetched picture. Every file it makes or is sent is written into its
// files folder (the setting "files", else a new temporary folder) and served from there, so a
// restart keeps them, and every link it gives is on its own address.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using SkiaSharp;

namespace ImageApi
{
    public static class ImageApiServer
    {
        const int StepMilliseconds = 40;

        static readonly HttpClient http = new HttpClient();
        static readonly ConcurrentDictionary<int, Task<string>> jobs = new ConcurrentDictionary<int, Task<string>>();
        static int lastId;
        static string folder;

        public static WebApplication Start(params string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            // A restart in the same process keeps its temporary folder.
            folder = builder.Configuration["files"] ?? folder ?? Directory.CreateTempSubdirectory("image-api-").FullName;
            var generations = Directory.CreateDirectory(Path.Combine(folder, "generations"));
            // Ids go on after the highest one already made, so no link is given twice.
            lastId = generations.EnumerateFiles("*.png")
                .Select(file => int.TryParse(Path.GetFileNameWithoutExtension(file.Name), out var id) ? id : 0)
                .Append(lastId).Max();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            app.MapPost("/api/v3/dreambooth", context => Generate(context, false));
            app.MapPost("/api/v3/dreambooth/img2img", context => Generate(context, true));
            app.MapPost("/api/v3/dreambooth/fetch/{id:int}", context => Fetch(context, int.Parse((string)context.Request.RouteValues["id"])));
            app.MapPost("/api/v3/super_resolution", SuperResolution);
            app.MapPut("/{bucket}/{**name}", async context =>
            {
                await Store(context.Request.Path, await ReadBody(context.Request));
                context.Response.Headers.ETag = "\"" + Guid.NewGuid().ToString("N") + "\"";
            });
            app.MapGet("/{**path}", async context =>
            {
                var file = Stored(context.Request.Path);
                if (!File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                context.Response.ContentType = "image/png";
                await context.Response.SendFileAsync(file);
            });
            app.Start();
            return app;
        }

        static string Link(HttpContext context, string path)
        {
            return $"{context.Request.Scheme}://{context.Request.Host}{path}";
        }

        static async Task Generate(HttpContext context, bool fromImage)
        {
            var request = await JsonNode.ParseAsync(context.Request.Body);
            var prompt = (string)request["prompt"];
            if (string.IsNullOrWhiteSpace(prompt))
            {
                await Answer(context, new { status = "failed", messege = "The prompt is empty.", output = Array.Empty<string>() });
                return;
            }
            var width = (int?)request["width"] ?? 512;
            var height = (int?)request["height"] ?? 512;
            var steps = (int?)request["num_inference_steps"] ?? 30;
            SKBitmap initImage = null;
            if (fromImage)
            {
                var init = (string)request["init_image"];
                try
                {
                    initImage = SKBitmap.Decode(await http.GetByteArrayAsync(init)) ?? throw new FormatException("not a picture");
                }
                catch (Exception e)
                {
                    await Answer(context, new { status = "failed", messege = $"The init image {init} could not be fetched: {e.Message}", output = Array.Empty<string>() });
                    return;
                }
            }
            var id = Interlocked.Increment(ref lastId);
            var path = $"/generations/{id}.png";
            var link = Link(context, path);
            var strength = (double?)request["prompt_strength"] ?? 0.5;
            var negative = (string)request["negative_prompt"];
            jobs[id] = Task.Run(async () =>
            {
                await Task.Delay(steps * StepMilliseconds);
                using var picture = Paint(prompt, negative, width, height, initImage, strength);
                await Store(path, Png(picture));
                initImage?.Dispose();
                return link;
            });
            await Answer(context, new
            {
                status = "processing",
                id,
                eta = steps * StepMilliseconds / 1000.0,
                fetch_result = Link(context, $"/api/v3/dreambooth/fetch/{id}"),
                messege = "Your request is queued.",
                output = Array.Empty<string>(),
                meta = new { W = width, H = height, prompt, negative_prompt = negative, steps, model_id = (string)request["model_id"] },
            });
        }

        static async Task Fetch(HttpContext context, int id)
        {
            var path = $"/generations/{id}.png";
            if (!jobs.TryGetValue(id, out var job))
            {
                // A request from before a restart is done once its picture is in the folder.
                if (File.Exists(Stored(path)))
                    await Answer(context, new { status = "success", id, output = new[] { Link(context, path) } });
                else
                    await Answer(context, new { status = "failed", messege = $"No request {id}.", output = Array.Empty<string>() });
            }
            else if (!job.IsCompleted)
                await Answer(context, new { status = "processing", id, messege = "Your request is being processed.", output = Array.Empty<string>() });
            else
                await Answer(context, new { status = "success", id, output = new[] { job.Result } });
        }

        static async Task SuperResolution(HttpContext context)
        {
            var request = await JsonNode.ParseAsync(context.Request.Body);
            var url = (string)request["url"];
            var scale = (int?)request["scale"] ?? 2;
            try
            {
                using var picture = SKBitmap.Decode(await http.GetByteArrayAsync(url)) ?? throw new FormatException("not a picture");
                using var scaled = picture.Resize(new SKImageInfo(picture.Width * scale, picture.Height * scale), new SKSamplingOptions(SKFilterMode.Linear));
                var path = $"/upscaled/{Guid.NewGuid():N}.png";
                await Store(path, Png(scaled));
                await Answer(context, new { status = "success", output = Link(context, path), meta = new { scale = scale.ToString(), url } });
            }
            catch (Exception e)
            {
                await Answer(context, new { status = "failed", messege = $"{url} could not be upscaled: {e.Message}" });
            }
        }

        static Task Answer(HttpContext context, object answer)
        {
            return context.Response.WriteAsync(JsonSerializer.Serialize(answer));
        }

        /// <summary>
        /// Reads the uploaded object, which Minio sends as the plain body of its signed PUT.
        /// </summary>
        static async Task<byte[]> ReadBody(HttpRequest request)
        {
            var body = new System.IO.MemoryStream();
            await request.Body.CopyToAsync(body);
            return body.ToArray();
        }

        static string Stored(string path)
        {
            return Path.Combine(folder, path.TrimStart('/'));
        }

        static Task Store(string path, byte[] file)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Stored(path)));
            return File.WriteAllBytesAsync(Stored(path), file);
        }

        static byte[] Png(SKBitmap picture)
        {
            using var data = picture.Encode(SKEncodedImageFormat.Png, 100);
            return data.ToArray();
        }

        /// <summary>
        /// A word's colour: the named colour it is ("red"), else a hue of its own.
        /// </summary>
        static SKColor Colour(string word)
        {
            var named = typeof(SKColors).GetField(word, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
            if (named != null)
                return (SKColor)named.GetValue(null);
            var hue = word.Aggregate(17, (hash, c) => hash * 31 + char.ToLowerInvariant(c)) & 0x7fffffff;
            return SKColor.FromHsl(hue % 360, 70, 55);
        }

        static IEnumerable<SKColor> Colours(string text)
        {
            return (text ?? string.Empty).Split(new[] { ' ', ',', '.', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(Colour);
        }

        static float Hue(SKColor colour)
        {
            colour.ToHsl(out var hue, out _, out _);
            return hue;
        }

        /// <summary>
        /// A gradient through the prompt's colours; one whose hue is within 30° of a negative
        /// colour is turned to the opposite hue. With an init image, the gradient is laid over it
        /// with the opacity of the prompt strength.
        /// </summary>
        static SKBitmap Paint(string prompt, string negative, int width, int height, SKBitmap initImage, double strength)
        {
            var avoided = Colours(negative).Select(Hue).ToList();
            var colours = Colours(prompt).Select(colour =>
            {
                var hue = Hue(colour);
                colour.ToHsl(out _, out var saturation, out var lightness);
                return avoided.Any(a => Math.Min(Math.Abs(a - hue), 360 - Math.Abs(a - hue)) < 30) ? SKColor.FromHsl((hue + 180) % 360, saturation, lightness) : colour;
            }).ToList();
            if (colours.Count == 1)
                colours.Add(colours[0]);
            var picture = new SKBitmap(width, height);
            using var canvas = new SKCanvas(picture);
            if (initImage != null)
            {
                using var init = SKImage.FromBitmap(initImage);
                canvas.DrawImage(init, new SKRect(0, 0, width, height), new SKSamplingOptions(SKFilterMode.Linear));
            }
            using var paint = new SKPaint
            {
                Shader = SKShader.CreateLinearGradient(new SKPoint(0, 0), new SKPoint(width, height), colours.ToArray(), SKShaderTileMode.Clamp),
                Color = SKColors.White.WithAlpha((byte)(initImage == null ? 255 : Math.Clamp(strength, 0, 1) * 255)),
            };
            canvas.DrawRect(0, 0, width, height, paint);
            return picture;
        }
    }
}
