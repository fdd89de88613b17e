using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.OurUtils;

using MiniJSON;

namespace GooglePlayGames.BasicApi
{
/// <summary>
/// Method to call to encrypt/decrypt a byte buffer.
/// The first parameter tells whether to encrypt (true) or decrypt (false).
/// The second parameter is the data to encrypt/decrypt.
/// </summary>
public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
