// Plain Android stand-in (stubs/): the marshal delegates that the .NET Android build generates for
// the bindings' Java-to-C# callbacks, named by shape: P pointer, L object, I int, Z bool, F float,
// then _ and the return (V void). Delegates cannot be partial; add a shape here when one is used.
using System;

public delegate bool _JniMarshal_PPIL_Z(IntPtr p0, IntPtr p1, int p2, IntPtr p3);
public delegate IntPtr _JniMarshal_PPI_L(IntPtr p0, IntPtr p1, int p2);
public delegate void _JniMarshal_PPLLI_V(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, int p4);
public delegate void _JniMarshal_PPLLL_V(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);
public delegate void _JniMarshal_PPLLZL_V(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, bool p4, IntPtr p5);
public delegate void _JniMarshal_PPLLZ_V(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, bool p4);
public delegate void _JniMarshal_PPLL_V(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
public delegate IntPtr _JniMarshal_PPL_L(IntPtr p0, IntPtr p1, IntPtr p2);
public delegate void _JniMarshal_PPL_V(IntPtr p0, IntPtr p1, IntPtr p2);
public delegate bool _JniMarshal_PPL_Z(IntPtr p0, IntPtr p1, IntPtr p2);
public delegate IntPtr _JniMarshal_PPZ_L(IntPtr p0, IntPtr p1, bool p2);
public delegate void _JniMarshal_PPZ_V(IntPtr p0, IntPtr p1, bool p2);
public delegate float _JniMarshal_PP_F(IntPtr p0, IntPtr p1);
public delegate int _JniMarshal_PP_I(IntPtr p0, IntPtr p1);
public delegate IntPtr _JniMarshal_PP_L(IntPtr p0, IntPtr p1);
public delegate void _JniMarshal_PP_V(IntPtr p0, IntPtr p1);
public delegate bool _JniMarshal_PP_Z(IntPtr p0, IntPtr p1);
