/*
 * Builds the type 49 record and turns it into one text line. A caller starts from Criar, which
 * gives an empty instance, then chains the Com methods. Each Com method writes its value into the
 * instance it is called on, then returns a fresh instance that carries a copy of every current
 * value, made through Build and the private full constructor. ObterLinha reads the properties in a
 * fixed order and joins their formatted text after the two-character type code, so the order of
 * the appends is the layout of the line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Every property has a protected setter, so outside code can change values only through the
    /// Com methods, and each of those goes through Build.
    /// </summary>
    public class Registro49 : IRegistro
    {
        /// <summary>
        /// Fixed type code that ObterLinha writes first, ahead of every data field.
        /// </summary>
        public string Tipo => "49";
        public string NumeroDespachoRemetente { get; protected set; }
        public string CnpjCpfRemetente { get; protected set; }
        public string InscricaoEstadualRemetente { get; protected set; }
        /// <summary>
        /// The IBGE municipality codes are held as int and written by FormatarNumerico with a count
        /// of 7; a code that is never set stays 0, the int default.
        /// </summary>
        public int CodigoIbgeMunicipioOrigem { get; protected set; }
        public string CnpjCpfDestinatario { get; protected set; }
        public string InscricaoEstadualDestinatario { get; protected set; }
        public int CodigoIbgeMunicipioDestino { get; protected set; }
        /// <summary>
        /// Written with a count of 1. No range check is made on the value when it is set.
        /// </summary>
        public int TipoTransporteCargaColetada { get; protected set; }
        public string CnpjContrinuinteLocalColeta { get; protected set; }
        /// <summary>
        /// Sits between the collection-place CNPJ and the collection-place municipality, both in
        /// the constructor and in ObterLinha.
        /// </summary>
        public string InscricaoEstadual { get; protected set; }
        public int CodigoIbgeMunicipioColeta { get; protected set; }
        public string CnpjContribuinteLocalEntrega { get; protected set; }
        public string InscricaoEstadualEntrega { get; protected set; }
        public int CodigoIbgeMunicipioEntrega { get; protected set; }
        public string CodigoModeloDocumentoFiscal { get; protected set; }
        public string Serie { get; protected set; }
        public string Subserie { get; protected set; }
        /// <summary>
        /// Stored as long and written by FormatarNumerico with a count of 9; nothing in this class
        /// limits the value to fit that count.
        /// </summary>
        public long Numero { get; protected set; }
        /// <summary>
        /// If never set, this keeps DateTime's default value, and that default is still passed to
        /// FormatarDataDDMMAAAA.
        /// </summary>
        public DateTime DataEmissao { get; protected set; }
        /// <summary>
        /// The three decimal amounts and the two weights use the two-argument FormatarNumerico
        /// overload, with 2 as the first argument and 12 or 10 as the second.
        /// </summary>
        public decimal ValorTotal { get; protected set; }
        public decimal ValorMercadorias { get; protected set; }
        public int QuantidadeVolumes { get; protected set; }
        public decimal PesoBrutoVolumes { get; protected set; }
        public decimal PesoLiquidoVolumes { get; protected set; }

        /// <summary>
        /// Reached only through Criar, so every chain starts from an instance whose strings are
        /// null, whose numbers are zero and whose date is the DateTime default.
        /// </summary>
        private Registro49() { }
        /// <summary>
        /// Takes all 24 values by position, and Build must pass its arguments in exactly this
        /// order. Many neighbouring parameters are strings, so swapping two of them still compiles
        /// and only shows up as misplaced text in the line.
        /// </summary>
        private Registro49(string numerodespachoremetente, string cnpjcpfremetente, string inscricaoestadualremetente, int codigoibgemunicipioorigem, string cnpjcpfdestinatario, string inscricaoestadualdestinatario, int codigoibgemunicipiodestino, int tipotransportecargacoletada, string cnpjcontrinuintelocalcoleta, string inscricaoestadual, int codigoibgemunicipiocoleta, string cnpjcontribuintelocalentrega, string inscricaoestadualentrega, int codigoibgemunicipioentrega, string codigomodelodocumentofiscal, string serie, string subserie, long numero, DateTime dataemissao, decimal valortotal, decimal valormercadorias, int quantidadevolumes, decimal pesobrutovolumes, decimal pesoliquidovolumes)
        {
            this.NumeroDespachoRemetente = numerodespachoremetente;
            this.CnpjCpfRemetente = cnpjcpfremetente;
            this.InscricaoEstadualRemetente = inscricaoestadualremetente;
            this.CodigoIbgeMunicipioOrigem = codigoibgemunicipioorigem;
            this.CnpjCpfDestinatario = cnpjcpfdestinatario;
            this.InscricaoEstadualDestinatario = inscricaoestadualdestinatario;
            this.CodigoIbgeMunicipioDestino = codigoibgemunicipiodestino;
            this.TipoTransporteCargaColetada = tipotransportecargacoletada;
            this.CnpjContrinuinteLocalColeta = cnpjcontrinuintelocalcoleta;
            this.InscricaoEstadual = inscricaoestadual;
            this.CodigoIbgeMunicipioColeta = codigoibgemunicipiocoleta;
            this.CnpjContribuinteLocalEntrega = cnpjcontribuintelocalentrega;
            this.InscricaoEstadualEntrega = inscricaoestadualentrega;
            this.CodigoIbgeMunicipioEntrega = codigoibgemunicipioentrega;
            this.CodigoModeloDocumentoFiscal = codigomodelodocumentofiscal;
            this.Serie = serie;
            this.Subserie = subserie;
            this.Numero = numero;
            this.DataEmissao = dataemissao;
            this.ValorTotal = valortotal;
            this.ValorMercadorias = valormercadorias;
            this.QuantidadeVolumes = quantidadevolumes;
            this.PesoBrutoVolumes = pesobrutovolumes;
            this.PesoLiquidoVolumes = pesoliquidovolumes;
        }
        /// <summary>
        /// Entry point of a chain. It returns a blank instance, so any field whose Com method is
        /// never called keeps its default when the line is produced.
        /// </summary>
        public static Registro49 Criar() => new Registro49();
        /// <summary>
        /// Copies every current property into a new instance through the private constructor. The
        /// instance it is called on keeps its values and stays usable.
        /// </summary>
        protected Registro49 Build() => new Registro49(this.NumeroDespachoRemetente, this.CnpjCpfRemetente, this.InscricaoEstadualRemetente, this.CodigoIbgeMunicipioOrigem, this.CnpjCpfDestinatario, this.InscricaoEstadualDestinatario, this.CodigoIbgeMunicipioDestino, this.TipoTransporteCargaColetada, this.CnpjContrinuinteLocalColeta, this.InscricaoEstadual, this.CodigoIbgeMunicipioColeta, this.CnpjContribuinteLocalEntrega, this.InscricaoEstadualEntrega, this.CodigoIbgeMunicipioEntrega, this.CodigoModeloDocumentoFiscal, this.Serie, this.Subserie, this.Numero, this.DataEmissao, this.ValorTotal, this.ValorMercadorias, this.QuantidadeVolumes, this.PesoBrutoVolumes, this.PesoLiquidoVolumes);
        /// <summary>
        /// Like every Com method below, this assigns to the receiver first and only then copies it,
        /// so the receiver changes too. For example, with a =
        /// Criar().ComNumeroDespachoRemetente("A") and then b = a.ComNumeroDespachoRemetente("B"),
        /// both a and b hold "B", though they are separate objects from then on.
        /// </summary>
        public Registro49 ComNumeroDespachoRemetente(string numerodespachoremetente)
        {
            this.NumeroDespachoRemetente = numerodespachoremetente;
            return this.Build();
        }
        public Registro49 ComCnpjCpfRemetente(string cnpjcpfremetente)
        {
            this.CnpjCpfRemetente = cnpjcpfremetente;
            return this.Build();
        }
        public Registro49 ComInscricaoEstadualRemetente(string inscricaoestadualremetente)
        {
            this.InscricaoEstadualRemetente = inscricaoestadualremetente;
            return this.Build();
        }
        public Registro49 ComCodigoIbgeMunicipioOrigem(int codigoibgemunicipioorigem)
        {
            this.CodigoIbgeMunicipioOrigem = codigoibgemunicipioorigem;
            return this.Build();
        }
        public Registro49 ComCnpjCpfDestinatario(string cnpjcpfdestinatario)
        {
            this.CnpjCpfDestinatario = cnpjcpfdestinatario;
            return this.Build();
        }
        public Registro49 ComInscricaoEstadualDestinatario(string inscricaoestadualdestinatario)
        {
            this.InscricaoEstadualDestinatario = inscricaoestadualdestinatario;
            return this.Build();
        }
        public Registro49 ComCodigoIbgeMunicipioDestino(int codigoibgemunicipiodestino)
        {
            this.CodigoIbgeMunicipioDestino = codigoibgemunicipiodestino;
            return this.Build();
        }
        /// <summary>
        /// No range check happens here; ObterLinha formats this value with a count of 1.
        /// </summary>
        public Registro49 ComTipoTransporteCargaColetada(int tipotransportecargacoletada)
        {
            this.TipoTransporteCargaColetada = tipotransportecargacoletada;
            return this.Build();
        }
        public Registro49 ComCnpjContrinuinteLocalColeta(string cnpjcontrinuintelocalcoleta)
        {
            this.CnpjContrinuinteLocalColeta = cnpjcontrinuintelocalcoleta;
            return this.Build();
        }
        public Registro49 ComInscricaoEstadual(string inscricaoestadual)
        {
            this.InscricaoEstadual = inscricaoestadual;
            return this.Build();
        }
        public Registro49 ComCodigoIbgeMunicipioColeta(int codigoibgemunicipiocoleta)
        {
            this.CodigoIbgeMunicipioColeta = codigoibgemunicipiocoleta;
            return this.Build();
        }
        public Registro49 ComCnpjContribuinteLocalEntrega(string cnpjcontribuintelocalentrega)
        {
            this.CnpjContribuinteLocalEntrega = cnpjcontribuintelocalentrega;
            return this.Build();
        }
        public Registro49 ComInscricaoEstadualEntrega(string inscricaoestadualentrega)
        {
            this.InscricaoEstadualEntrega = inscricaoestadualentrega;
            return this.Build();
        }
        public Registro49 ComCodigoIbgeMunicipioEntrega(int codigoibgemunicipioentrega)
        {
            this.CodigoIbgeMunicipioEntrega = codigoibgemunicipioentrega;
            return this.Build();
        }
        public Registro49 ComCodigoModeloDocumentoFiscal(string codigomodelodocumentofiscal)
        {
            this.CodigoModeloDocumentoFiscal = codigomodelodocumentofiscal;
            return this.Build();
        }
        public Registro49 ComSerie(string serie)
        {
            this.Serie = serie;
            return this.Build();
        }
        public Registro49 ComSubserie(string subserie)
        {
            this.Subserie = subserie;
            return this.Build();
        }
        public Registro49 ComNumero(long numero)
        {
            this.Numero = numero;
            return this.Build();
        }
        public Registro49 ComDataEmissao(DateTime dataemissao)
        {
            this.DataEmissao = dataemissao;
            return this.Build();
        }
        /// <summary>
        /// ValorTotal and ValorMercadorias are separate inputs. Nothing here derives one from the
        /// other or checks that they agree.
        /// </summary>
        public Registro49 ComValorTotal(decimal valortotal)
        {
            this.ValorTotal = valortotal;
            return this.Build();
        }
        public Registro49 ComValorMercadorias(decimal valormercadorias)
        {
            this.ValorMercadorias = valormercadorias;
            return this.Build();
        }
        public Registro49 ComQuantidadeVolumes(int quantidadevolumes)
        {
            this.QuantidadeVolumes = quantidadevolumes;
            return this.Build();
        }
        public Registro49 ComPesoBrutoVolumes(decimal pesobrutovolumes)
        {
            this.PesoBrutoVolumes = pesobrutovolumes;
            return this.Build();
        }
        public Registro49 ComPesoLiquidoVolumes(decimal pesoliquidovolumes)
        {
            this.PesoLiquidoVolumes = pesoliquidovolumes;
            return this.Build();
        }

        /// <summary>
        /// Concatenates, starting from string.Empty, the type code and then each formatted field in
        /// this fixed order, so each field's place depends on everything appended before it.
        /// Inserting, removing or reordering an append, or changing a count, shifts all that
        /// follows. Counting the two characters of Tipo, eight for a DDMMAAAA date and the second
        /// argument of each decimal call, the counts add up to 256, as in Registro50, 53, 54 and
        /// 55. The closing empty string formatted with 25 carries no data.
        /// </summary>
        public string ObterLinha() => string.Empty
            + Tipo
            + this.NumeroDespachoRemetente.FormatarAlfanumerico(12)
            + this.CnpjCpfRemetente.FormatarAlfanumerico(14)
            + this.InscricaoEstadualRemetente.FormatarAlfanumerico(14)
            + this.CodigoIbgeMunicipioOrigem.FormatarNumerico(7)
            + this.CnpjCpfDestinatario.FormatarAlfanumerico(14)
            + this.InscricaoEstadualDestinatario.FormatarAlfanumerico(14)
            + this.CodigoIbgeMunicipioDestino.FormatarNumerico(7)
            + this.TipoTransporteCargaColetada.FormatarNumerico(1)
            + this.CnpjContrinuinteLocalColeta.FormatarAlfanumerico(14)
            + this.InscricaoEstadual.FormatarAlfanumerico(14)
            + this.CodigoIbgeMunicipioColeta.FormatarNumerico(7)
            + this.CnpjContribuinteLocalEntrega.FormatarAlfanumerico(14)
            + this.InscricaoEstadualEntrega.FormatarAlfanumerico(14)
            + this.CodigoIbgeMunicipioEntrega.FormatarNumerico(7)
            + this.CodigoModeloDocumentoFiscal.FormatarAlfanumerico(2)
            + this.Serie.FormatarAlfanumerico(5)
            + this.Numero.FormatarNumerico(9)
            + this.DataEmissao.FormatarDataDDMMAAAA()
            + this.ValorTotal.FormatarNumerico(2, 12)
            + this.ValorMercadorias.FormatarNumerico(2, 12)
            + this.QuantidadeVolumes.FormatarNumerico(8)
            + this.PesoBrutoVolumes.FormatarNumerico(2, 10)
            + this.PesoLiquidoVolumes.FormatarNumerico(2, 10)
            + "".FormatarAlfanumerico(25)
            ;

    }
}
