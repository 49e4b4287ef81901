// Starts the stand-in for the image API and the storage bucket:
// dotnet run -- --urls http://127.0.0.1:5280 --files folder
using Microsoft.Extensions.Hosting;

ImageApi.ImageApiServer.Start(args).WaitForShutdown();
