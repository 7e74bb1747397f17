using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// The registry of package classes by their NetPackageType: turns a package into the bytes that travel
/// and the bytes back into the package.
/// </summary>
public static class NetPackageManager
{
    private static Dictionary<NetPackageType, Type> packageTypes;

    public static byte[] ToBytes(NetPackage _package)
    {
        MemoryStream stream = new MemoryStream();
        _package.write(new BinaryWriter(stream));
        return stream.ToArray();
    }

    /// <summary>The package whose id leads the bytes, read from them; an unknown id throws.</summary>
    public static NetPackage ParsePackage(byte[] _data)
    {
        if (packageTypes == null)
        {
            packageTypes = typeof(NetPackage).Assembly.GetTypes()
                .Where(_t => _t.IsSubclassOf(typeof(NetPackage)) && !_t.IsAbstract && _t.GetConstructor(Type.EmptyTypes) != null)
                .ToDictionary(_t => ((NetPackage)Activator.CreateInstance(_t)).GetPackageId());
        }
        BinaryReader reader = new BinaryReader(new MemoryStream(_data));
        NetPackageType id = (NetPackageType)reader.ReadByte();
        Type type;
        if (!packageTypes.TryGetValue(id, out type))
        {
            throw new InvalidDataException("Unknown package id " + (int)id);
        }
        NetPackage package = (NetPackage)Activator.CreateInstance(type);
        package.read(reader);
        return package;
    }
}
