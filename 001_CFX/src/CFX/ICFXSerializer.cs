/*
 * Contract for level serializers: load a struct, write or read XML, then fetch the struct back.
 */
using System.Xml;

namespace CCFX
{
    public interface ICFXSerializer
    {
        bool Serialize(XmlDocument xmlDoc, XmlElement xmlParent);
        bool Deserialize(XmlNode xmlNode);
        void SetInternalMember<T>(T t) where T:struct;
        T GetInternalMember<T>() where T:struct;
    }
}
