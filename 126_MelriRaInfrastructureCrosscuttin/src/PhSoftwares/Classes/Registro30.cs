/*
 * Builds the fixed-width type 30 line with transport data for an invoice: carrier identity and
 * address, volumes, weights, freight mode, vehicle, invoice type and notes. As in the other
 * registers, Criar returns an empty instance, each Com method stores one value and returns a copy
 * made by Build, and ObterLinha joins the formatted fields. Two values are not stored as given:
 * TipoInscricao is derived from the length of Inscricao, and the freight mode enum is turned into
 * an int code when it is set.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro30 : IRegistro
    {
        #region Construtores

        /// <summary>
        /// Only Criar uses this constructor. Strings start null and numbers zero, so TipoInscricao
        /// is 0 until ComInscricao is called with a non-empty value.
        /// </summary>
        private Registro30() { }

        /// <summary>
        /// Used by Build to copy all eighteen stored values. TipoInscricao has no parameter because
        /// it is computed on each read.
        /// </summary>
        private Registro30(string transportador, string inscricao, string inscricaoestadual, string endereco, string bairro, string cep, string estado, string municipio, string viatransporte, 
            int quantidadevolumes, string especievolume, decimal pesobruto, decimal pesoliquito, int modalidadefrete, string identificacaoveiculo, int tipofatura, 
            string inscricaoestadualsubstitutotributario, string observacoes)
        {
            Transportador = transportador;
            Inscricao = inscricao;
            InscricaoEstadual = inscricaoestadual;
            Endereco = endereco;
            Bairro = bairro;
            Cep = cep;
            Estado = estado;
            Municipio = municipio;
            ViaTransporte = viatransporte;
            QuantidadeVolumes = quantidadevolumes;
            EspecieVolume = especievolume;
            PesoBruto = pesobruto;
            PesoLiquito = pesoliquito;
            ModalidadeFrete = modalidadefrete;
            IdentificacaoVeiculo = identificacaoveiculo;
            TipoFatura = tipofatura;
            InscricaoEstadualSubstitutoTributario = inscricaoestadualsubstitutotributario;
            Observacoes = observacoes;
        }

        #endregion

        #region Metodos do construtor

        /// <summary>
        /// Any new value added to the class has to be passed here too. Otherwise it would be lost
        /// on the next Com call, since every step returns this copy.
        /// </summary>
        protected Registro30 Build()
        {
            return new Registro30(Transportador, Inscricao, InscricaoEstadual, Endereco, Bairro, Cep, Estado, Municipio, ViaTransporte, QuantidadeVolumes, EspecieVolume, PesoBruto, 
                PesoLiquito, ModalidadeFrete, IdentificacaoVeiculo, TipoFatura, InscricaoEstadualSubstitutoTributario, Observacoes);
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "30"; } }

        /// <summary>
        /// Nome do transportador
        /// </summary>
        public string Transportador { get; protected set; }

        /// <summary>
        /// CNPJ do transportador
        /// </summary>
        public string Inscricao { get; protected set; }

        /// <summary>
        /// Informa o tipo de inscrição com base na string Inscricao (0 = Sem Inscrição, 1 = CNPJ, 2 = CPF)
        /// </summary>
        public int TipoInscricao
        {
            get
            {
                // Classifies only by length: null or empty gives 0, up to 11 characters gives 2
                // and anything longer gives 1. For example, "12345678901" (11 characters) gives 2
                // and a 14-character string gives 1.
                if (String.IsNullOrEmpty(Inscricao))
                    return 0;
                else if (Inscricao.Length <= 11)
                    return 2;
                else
                    return 1;
            }
        }

        /// <summary>
        /// Inscrição estadual do transportador
        /// </summary>
        public string InscricaoEstadual { get; protected set; }

        /// <summary>
        /// Endereço do transportador
        /// </summary>
        public string Endereco { get; protected set; }

        /// <summary>
        /// Bairro do transportador
        /// </summary>
        public string Bairro { get; protected set; }

        /// <summary>
        /// CEP do transportador
        /// </summary>
        public string Cep { get; protected set; }

        /// <summary>
        /// UF do transportador
        /// </summary>
        public string Estado { get; protected set; }

        /// <summary>
        /// Município do transportador
        /// </summary>
        public string Municipio { get; protected set; }

        /// <summary>
        /// Placa do veiculo
        /// </summary>
        public string ViaTransporte { get; protected set; }

        /// <summary>
        /// Quantidade de volumes transportados
        /// </summary>
        public int QuantidadeVolumes { get; protected set; }

        /// <summary>
        /// Marca dos Volumes
        /// </summary>
        public string EspecieVolume { get; protected set; }

        /// <summary>
        /// Peso bruto
        /// </summary>
        public decimal PesoBruto { get; protected set; }

        /// <summary>
        /// Peso liquido
        /// </summary>
        public decimal PesoLiquito { get; protected set; }

        /// <summary>
        /// Modalidade do frete (9 = Sem transporte, 0 = Por conta do emitente, 1 = Por conta do destinatário, 2 = Por conta de terceiros)
        /// </summary>
        public int ModalidadeFrete { get; protected set; }

        /// <summary>
        /// Placa do veiculo
        /// </summary>
        public string IdentificacaoVeiculo { get; protected set; }

        /// <summary>
        /// Tipo da fatura (Mercadorias postas ou Outro)
        /// </summary>
        public int TipoFatura { get; protected set; }

        /// <summary>
        /// I.E. Substituto Tributario
        /// </summary>
        public string InscricaoEstadualSubstitutoTributario { get; protected set; }

        /// <summary>
        /// Observações
        /// </summary>
        public string Observacoes { get; protected set; }

        #endregion

        #region Métodos

        public static Registro30 Criar()
        {
            return new Registro30();
        }

        /// <summary>
        /// Sets the value on this instance and returns a new copy carrying everything set so far,
        /// as every Com method in this class does.
        /// </summary>
        public Registro30 ComTransportador(string transportador)
        {
            this.Transportador = transportador;
            return this.Build();
        }

        /// <summary>
        /// Also changes TipoInscricao, since that value is recomputed from this string whenever it
        /// is read.
        /// </summary>
        public Registro30 ComInscricao(string inscricao)
        {
            this.Inscricao = inscricao;
            return this.Build();
        }

        public Registro30 ComInscricaoEstadual(string inscricaoestadual)
        {
            this.InscricaoEstadual = inscricaoestadual;
            return this.Build();
        }

        public Registro30 ComEndereco(string endereco)
        {
            this.Endereco = endereco;
            return this.Build();
        }

        public Registro30 ComBairro(string bairro)
        {
            this.Bairro = bairro;
            return this.Build();
        }

        public Registro30 ComCep(string cep)
        {
            this.Cep = cep;
            return this.Build();
        }

        public Registro30 ComEstado(string estado)
        {
            this.Estado = estado;
            return this.Build();
        }

        public Registro30 ComMunicipio(string municipio)
        {
            this.Municipio = municipio;
            return this.Build();
        }

        public Registro30 ComViaTransporte(string viatransporte)
        {
            this.ViaTransporte = viatransporte;
            return this.Build();
        }

        public Registro30 ComQuantidadeVolumes(int quantidadevolumes)
        {
            this.QuantidadeVolumes = quantidadevolumes;
            return this.Build();
        }

        public Registro30 ComEspecieVolume(string especievolume)
        {
            this.EspecieVolume = especievolume;
            return this.Build();
        }

        public Registro30 ComPesoBruto(decimal pesobruto)
        {
            this.PesoBruto = pesobruto;
            return this.Build();
        }

        public Registro30 ComPesoLiquito(decimal pesoliquito)
        {
            this.PesoLiquito = pesoliquito;
            return this.Build();
        }

        /// <summary>
        /// Stores the int code that HelperModalidadeFrete.ObterCodigo returns for the enum, not the
        /// enum itself. The line writes that code in a 1-character field.
        /// </summary>
        public Registro30 ComModalidadeFrete(Crosscutting.Enum.ModalidadeFrete modalidadefrete)
        {
            this.ModalidadeFrete = Helpers.HelperModalidadeFrete.ObterCodigo(modalidadefrete);
            return this.Build();
        }

        public Registro30 ComIdentificacaoVeiculo(string identificacaoveiculo)
        {
            this.IdentificacaoVeiculo = identificacaoveiculo;
            return this.Build();
        }

        /// <summary>
        /// Stored as given with no range check. The line writes it in a 1-character numeric field.
        /// </summary>
        public Registro30 ComTipoFatura(int tipofatura)
        {
            this.TipoFatura = tipofatura;
            return this.Build();
        }

        public Registro30 ComInscricaoEstadualSubstitutoTributario(string inscricaoestadualsubstitutotributario)
        {
            this.InscricaoEstadualSubstitutoTributario = inscricaoestadualsubstitutotributario;
            return this.Build();
        }

        public Registro30 ComObservacoes(string observacoes)
        {
            this.Observacoes = observacoes;
            return this.Build();
        }
     
        public string ObterLinha()
        {
            // Widths sum to 256 characters: 2 for the type, 35 for the name, 14 for the
            // inscription, 1 for the inscription type, 14 for the state registration, 32 for the
            // address, 14 for the district, 8 for the CEP, 2 for the state, 20 for the
            // municipality, 13 for the transport route, 7 for the volume count, 8 for the volume
            // kind, 9 each for gross and net weight, 1 for the freight mode, 12 for the vehicle, 1
            // for the invoice type, 14 for the substitute registration and 40 for Observacoes. No
            // blank filler follows, because Observacoes ends the line.
            return string.Empty +
                Tipo +
                Formatos.FormatarAlfanumerico(Transportador, 35, true, ' ') +
                Formatos.FormatarAlfanumerico(Inscricao, 14, true, ' ') +
                Formatos.FormatarNumerico(TipoInscricao, 1, true, ' ') +
                Formatos.FormatarAlfanumerico(InscricaoEstadual, 14, true, ' ') +
                Formatos.FormatarAlfanumerico(Endereco, 32, true, ' ') +
                Formatos.FormatarAlfanumerico(Bairro, 14, true, ' ') +
                Formatos.FormatarAlfanumerico(Cep, 8, true, ' ') +
                Formatos.FormatarAlfanumerico(Estado, 2, true, ' ') +
                Formatos.FormatarAlfanumerico(Municipio, 20, true, ' ') +
                Formatos.FormatarAlfanumerico(ViaTransporte, 13, true, ' ') +
                Formatos.FormatarNumerico(QuantidadeVolumes, 7, true, ' ') +
                Formatos.FormatarAlfanumerico(EspecieVolume, 8, true, ' ') +
                Formatos.FormatarNumerico(PesoBruto, 3, 9) +
                Formatos.FormatarNumerico(PesoLiquito, 3, 9) +
                Formatos.FormatarNumerico(ModalidadeFrete, 1, true, ' ') +
                Formatos.FormatarAlfanumerico(IdentificacaoVeiculo, 12, true, ' ') +
                Formatos.FormatarNumerico(TipoFatura, 1, true, ' ') +
                Formatos.FormatarAlfanumerico(InscricaoEstadualSubstitutoTributario, 14, true, ' ') +
                Formatos.FormatarAlfanumerico(Observacoes, 40, true, ' ');
        }
        
        #endregion
    }
}
