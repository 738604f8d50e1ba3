namespace JALNEDOR
{
    /// <summary>
    /// One settings row; what each value means depends on the row's id (see GeneralController).
    /// </summary>
    [System.Serializable]
    public class GeneralDto
    {
        public int id;
        public int int1;
        public int int2;
        public int int3;
        public int int4;
        public string string1;
        public string string2;
        public string string3;
        public string string4;
    }
}
