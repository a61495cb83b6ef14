/*
 * Holds one vertex attribute's name, location and data type.
 */
namespace ghgl
{
  class AttributeDescription
  {
    public string Name { get; set; }
    public int Location { get; set; }
    public string DataType { get; set; }
  }
}
