using System.Buffers.Binary;
using System.Security.Cryptography;
using BrowserJS;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.Cryptography;
using JalviVan.SpawnJS.Cryptography.BrowserWASM;
using JalviVan.SpawnJS.Cryptography.DotNet;
using Xunit;

namespace JalviVan.SpawnJS.Cryptography.Tests;

/// <summary>BrowserWASMCrypto on the browser stand-in, whose crypto.subtle hands on to .NET and BouncyCastle.</summary>
public class BrowserWASMCryptoTests
{
    static readonly byte[] Data = "The quick brown fox jumps over the lazy dog"u8.ToArray();

    static BrowserWASMCrypto Crypto(Browser? browser = null) => new(new SpawnJSRuntime(browser ?? new Browser()));

    [Fact]
    public async Task AesGcm_RoundTripsInItsFrame_WithAPbkdf2KeyAsDotNetDerivesIt_AndRejectsAFlippedByte()
    {
        var crypto = Crypto();
        var secret = RandomNumberGenerator.GetBytes(64);
        var key = await crypto.GenerateAESGCMKey(secret, iterations: 1000);
        var frame = await crypto.Encrypt(key, Data);

        // [int32 LE nonce length][nonce][int32 LE tag length][ciphertext+tag]
        Assert.Equal(4 + 12 + 4 + Data.Length + 16, frame.Length);
        Assert.Equal(12, BinaryPrimitives.ReadInt32LittleEndian(frame));
        Assert.Equal(16, BinaryPrimitives.ReadInt32LittleEndian(frame.AsSpan(16)));
        Assert.Equal(Data, await crypto.Decrypt(key, frame));

        // The key is PBKDF2 over the first 32 bytes with the last 32 as salt: .NET decrypts the frame with it.
        var dotnetKey = Rfc2898DeriveBytes.Pbkdf2(secret[..32], secret[32..], 1000, HashAlgorithmName.SHA256, 32);
        var plain = new byte[Data.Length];
        using (var gcm = new AesGcm(dotnetKey, 16))
            gcm.Decrypt(frame.AsSpan(4, 12), frame.AsSpan(20, Data.Length), frame.AsSpan(20 + Data.Length), plain);
        Assert.Equal(Data, plain);

        frame[25] ^= 1;
        await Assert.ThrowsAnyAsync<Exception>(() => crypto.Decrypt(key, frame));
    }

    [Fact]
    public async Task AesCbc_RoundTripsWithAndWithoutPadding_AndUnpaddedIsRawCbc()
    {
        var crypto = Crypto();
        var key = await crypto.GenerateAESCBCKey(256);
        var blocks = RandomNumberGenerator.GetBytes(32);

        var padded = await crypto.Encrypt(key, Data);
        Assert.Equal(16 + (Data.Length / 16 + 1) * 16, padded.Length);
        Assert.Equal(Data, await crypto.Decrypt(key, padded));

        var raw = await crypto.Encrypt(key, blocks, padding: AESCBCPadding.None);
        Assert.Equal(16 + 32, raw.Length);
        Assert.Equal(blocks, await crypto.Decrypt(key, raw, AESCBCPadding.None));

        using var aes = Aes.Create();
        aes.Key = await crypto.ExportAESCBCKey(key);
        Assert.Equal(aes.EncryptCbc(blocks, raw[..16], PaddingMode.None), raw[16..]);

        await Assert.ThrowsAnyAsync<Exception>(() => crypto.Encrypt(key, Data, padding: AESCBCPadding.None));
    }

    [Theory]
    [InlineData("P-521", 66)]
    public async Task Ecdh_BothSidesDeriveTheSameSecret(string curve, int bytes)
    {
        var crypto = Crypto();
        var alice = await crypto.GenerateECDHKey(curve);
        var bob = await crypto.GenerateECDHKey(curve);
        var bobPublic = await crypto.ImportECDHKey(await crypto.ExportPublicKeySpki(bob), curve);
        var alicePublic = await crypto.ImportECDHKey(await crypto.ExportPublicKeySpki(alice), curve);

        var aliceSecret = await crypto.DeriveBits(alice, bobPublic);
        Assert.Equal(bytes, aliceSecret.Length);
        Assert.Equal(aliceSecret, await crypto.DeriveBits(bob, alicePublic));
        // A key imported from its public half alone cannot be the local party.
        await Assert.ThrowsAsync<ArgumentNullException>(() => crypto.DeriveBits(bobPublic, alice));
    }

    [Fact]
    public async Task Ecdsa_SignsAndVerifiesThroughExportedKeys_AndRejectsAnotherMessage()
    {
        var crypto = Crypto();
        var key = await crypto.GenerateECDSAKey("P-384");
        var imported = await crypto.ImportECDSAKey(await crypto.ExportPublicKeySpki(key), await crypto.ExportPrivateKeyPkcs8(key), "P-384");
        var signature = await crypto.Sign(imported, Data, "SHA-384");

        var verifier = await crypto.ImportECDSAKey(await crypto.ExportPublicKeySpki(key), "P-384");
        Assert.True(await crypto.Verify(verifier, Data, signature, "SHA-384"));
        Assert.False(await crypto.Verify(verifier, [.. Data, 0], signature, "SHA-384"));
    }

    /// <summary>One test, because whether the browser handles Ed25519 is remembered for the whole process.</summary>
    [Fact]
    public async Task Ed25519_SignsInTheBrowser_AndFallsBackToManagedCodeWhenTheBrowserRefuses()
    {
        var crypto = Crypto();
        var key = await crypto.GenerateEd25519Key();
        Assert.IsType<BrowserWASMEd25519Key>(key);
        var signature = await crypto.Sign(key, Data);
        Assert.True(await crypto.Verify(key, Data, signature));
        Assert.False(await crypto.Verify(key, [.. Data, 0], signature));

        var older = new Browser();
        older.UnsupportedAlgorithms.Add("Ed25519");
        var fallback = Crypto(older);
        var managed = await fallback.ImportEd25519Key(await crypto.ExportPublicKeySpki(key), await crypto.ExportPrivateKeyPkcs8(key));
        Assert.IsType<DotNetEd25519Key>(managed);
        Assert.Equal(signature, await fallback.Sign(managed, Data)); // Ed25519 is deterministic
        Assert.True(await fallback.Verify(managed, Data, signature));

        // From now on every Ed25519 key is managed; a public-only one verifies but cannot sign.
        var generated = await fallback.GenerateEd25519Key();
        var publicOnly = await crypto.ImportEd25519Key(await fallback.ExportPublicKeySpki(generated));
        Assert.IsType<DotNetEd25519Key>(publicOnly);
        Assert.True(await crypto.Verify(publicOnly, Data, await fallback.Sign(generated, Data)));
        await Assert.ThrowsAsync<InvalidOperationException>(() => crypto.Sign(publicOnly, Data));
    }

    [Fact]
    public async Task Digests_MatchDotNet()
    {
        var crypto = Crypto();
        Assert.Equal(SHA256.HashData(Data), await crypto.Digest("SHA-256", Data));
    }
}
