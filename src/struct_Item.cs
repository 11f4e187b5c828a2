public struct struct_Item
{
    public string thumbnail; // file name of the thumbnail, null past the end of the list
    public bool isFree; // free in the data, or bought
    public int price; // price in coins before the sale
    public bool isNew; // shows the new badge
}
