// Stands in for a provider's sign-in service (OpenID Connect, /oidc/{installation}/): discovery, keys, authorize, token, user info, end session.
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http;

namespace OrderingServer
{
	public partial class Api
	{
		private sealed class Grant
		{
			public Tenant Tenant;
			public User User;
			public string Nonce, Challenge;
		}

		private readonly RSA _signingKey = RSA.Create(2048);
		private readonly Dictionary<string, Grant> _codes = new(), _tokens = new();

		/// <summary>
		/// The sign-in service of a provider whose settings name one (Oidc). Authorize signs in the user
		/// the seed names (OidcUser) without a form, or shows the sign-in page when it names none; the
		/// code it hands to the redirect address is exchanged, with the PKCE verifier and the client's
		/// secret, for an access token (the ordering server's login takes it as that user's password)
		/// and an id_token signed with the key that keys publishes.
		/// </summary>
		public object SignIn(HttpContext c, string key, string path)
		{
			var t = _store.Find(key)?.Data;
			var oidc = t?.Oidc ?? throw NotFound(key);
			var issuer = Base(c) + "/oidc/" + key;
			string Q(string name) => c.Request.Query[name].ToString();
			string F(string name) => c.Request.Form[name].ToString();

			switch (path)
			{
				case ".well-known/openid-configuration":
					return new
					{
						issuer, authorization_endpoint = issuer + "/authorize", token_endpoint = issuer + "/token",
						userinfo_endpoint = issuer + "/userinfo", end_session_endpoint = issuer + "/endsession", jwks_uri = issuer + "/keys",
						response_types_supported = new[] { "code" }, subject_types_supported = new[] { "public" },
						id_token_signing_alg_values_supported = new[] { "RS256" }, code_challenge_methods_supported = new[] { "S256" },
					};
				case "keys":
					var key64 = _signingKey.ExportParameters(false);
					return new { keys = new[] { new { kty = "RSA", use = "sig", alg = "RS256", kid = "1", n = Base64Url.EncodeToString(key64.Modulus), e = Base64Url.EncodeToString(key64.Exponent) } } };
				case "authorize":
					if (Q("client_id") != (string)oidc["ClientId"] || Q("redirect_uri") != (string)oidc["RedirectUri"] || Q("code_challenge_method") != "S256")
						throw Bad(0, "Unknown client or redirect address");
					var user = t.Users.FirstOrDefault(u => u.Login == t.OidcUser);
					if (user == null)
						return Results.Text("<h1>Sign in</h1>", "text/html");
					var code = Guid.NewGuid().ToString("N");
					_codes[code] = new Grant { Tenant = t, User = user, Nonce = Q("nonce"), Challenge = Q("code_challenge") };
					return Results.Redirect(Q("redirect_uri") + "?code=" + code + "&state=" + Uri.EscapeDataString(Q("state")));
				case "token":
					var verifier = Base64Url.EncodeToString(SHA256.HashData(Encoding.ASCII.GetBytes(F("code_verifier"))));
					if (!_codes.Remove(F("code"), out var grant) || grant.Tenant != t || grant.Challenge != verifier || F("client_id") != (string)oidc["ClientId"]
						|| F("client_secret") != (string)oidc["ClientSecret"] || F("redirect_uri") != (string)oidc["RedirectUri"])
						return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
					var token = Guid.NewGuid().ToString("N");
					_tokens[token] = grant;
					return new { access_token = token, token_type = "Bearer", expires_in = 3600, id_token = IdToken(issuer, F("client_id"), grant) };
				case "userinfo":
					if (!_tokens.TryGetValue(c.Request.Headers.Authorization.ToString().Replace("Bearer ", ""), out var holder) || holder.Tenant != t)
						return Results.Unauthorized();
					return new { sub = holder.User.Login, preferred_username = holder.User.Login, name = holder.User.Name };
				case "endsession":
					return Results.Redirect(Q("post_logout_redirect_uri"));
				default:
					throw NotFound(path);
			}
		}

		/// <summary>The user an access token of this provider's sign-in service was issued to.</summary>
		private User TokenUser(Tenant t, string token) =>
			token != null && _tokens.TryGetValue(token, out var grant) && grant.Tenant == t ? grant.User : null;

		private string IdToken(string issuer, string audience, Grant grant)
		{
			var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			string Part(object value) => Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(value));
			var data = Part(new { alg = "RS256", typ = "JWT", kid = "1" }) + "." + Part(new
			{
				iss = issuer, aud = audience, sub = grant.User.Login, iat = now, exp = now + 3600, nonce = grant.Nonce,
				preferred_username = grant.User.Login, name = grant.User.Name,
			});
			return data + "." + Base64Url.EncodeToString(_signingKey.SignData(Encoding.ASCII.GetBytes(data), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
		}
	}
}
