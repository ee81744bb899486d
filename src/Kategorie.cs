namespace Der_Große_Preis
{
    //die fünf Felder einer Kategorie, wie sie der Spielstand speichert
    class Kategorie
    {
        public string feld1;
        public string feld2;
        public string feld3;
        public string feld4;
        public string feld5;
    }
}
