/*
 * Describes one node of the binary effect data: its type, byte size, child count, a flag byte and
 * three padding bytes, plus a list of child nodes and a reader that a child can take over from its
 * parent.
 */
using System;
namespace Fenvarex;

public partial class EffectSystem
{
public partial class fileformat
{
public partial class BinaryFormat
{

public class NodeHeader
{
    NodeHeader parent_;

    /// <summary>
    /// Private, so outside code must supply a parent, and with it either a reader or a parent to
    /// take one from.
    /// </summary>
    private NodeHeader() { }

    public NodeHeader( NodeHeader parent ,
        MathUtil.IBMBinaryReader reader )
    {
        parent_ = parent;
        binaryReader = reader;
    }

    /// <summary>
    /// Reuses the parent's reader, so parent must not be null; a null parent throws
    /// NullReferenceException when its BinaryReader is read.
    /// </summary>
    public NodeHeader( NodeHeader parent )
    {
        parent_ = parent;
        binaryReader = parent.BinaryReader;
    }

    MathUtil.IBMBinaryReader binaryReader;
    public MathUtil.IBMBinaryReader BinaryReader { get { return binaryReader; } }

    public System.Collections.Generic.List<Base> ChildArray
    { get { return child_array_; } }

    /// <summary>
    /// Each header starts with its own empty child list.
    /// </summary>
    System.Collections.Generic.List<Base> child_array_ = new System.Collections.Generic.List<Base>() ;

    public NodeTypeConst node_type_;
    public Int32 byte_size_;
    public Int32 child_count_;
    public Byte flag_;


    public Byte pad_8_0;
    public Byte pad_8_1;
    public Byte pad_8_2;

    /// <summary>
    /// Flag_is_life_infinity has the value 1, so it can be tested against flag_ as the lowest bit,
    /// as in (flag_ &amp; 1) != 0.
    /// </summary>
    public enum Flag
    {
        Flag_is_life_infinity = 1 ,
    }

    /// <summary>
    /// Private, so only NodeHeader itself can call it; it returns node_type_ as stored.
    /// </summary>
    private NodeTypeConst Basic_Meta_NodeType()
    {
        return node_type_;
    }
}

}
}
}
