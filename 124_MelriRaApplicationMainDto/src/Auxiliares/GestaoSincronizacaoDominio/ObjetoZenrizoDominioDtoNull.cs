/*
 * Null-object version of the domain sync record: its getters return fixed neutral values, so
 * setting those properties does not change what is read. Data returns the current time on every
 * read. Properties it does not override, such as Id and the status fields, keep the base defaults.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoDominio
{
    public class ObjetoZenrizoDominioDtoNull : ObjetoZenrizoDominioDto
    {
        public override bool Sincronizado { get { return false; } }
        public override string Referencia { get { return string.Empty; } }
        public override long Numero { get { return 0; } }
        public override System.DateTime Data { get { return System.DateTime.Now; } }
        public override string Modelo { get { return string.Empty; } }
        public override string ChaveAcesso { get { return string.Empty; } }
        public override string SincronizadoToText { get { return string.Empty; } }
        public override string ModeloToText { get { return string.Empty; } }
    }
}
