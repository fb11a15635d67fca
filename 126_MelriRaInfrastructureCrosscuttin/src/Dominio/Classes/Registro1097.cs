/*
 * Holds a record of type "1097" describing the transport of a document. It covers freight and
 * transport modes, up to three plates with their states, the carrier's identity and address,
 * volumes and weights, and the exit and receiving locations. Freight mode is kept as an enum and
 * exposed twice as letters, through ModalidadeFrete and FretePorConta, while the inscription type
 * is inferred from the length of the carrier's CNPJ/CPF text. All other values pass through
 * unchanged. As in the sibling records, callers start with Criar, chain the Com* methods, each
 * returning a copy from Build, and end with ObterLinha.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes { 
    public class Registro1097 : IRegistro {
        public string Tipo { get { return "1097"; } }
        /// <summary>
        /// Single source for both letter codes below, so one ComModalidadeFrete call changes two
        /// columns of the line.
        /// </summary>
        private ModalidadeFrete _modalidadeFrete;
        /// <summary>
        /// The enum is written with its full namespace because, inside this class, the bare name
        /// ModalidadeFrete resolves to this string property. Cif maps to "C", Fob to "F", and any
        /// other value to an empty string.
        /// </summary>
        public string ModalidadeFrete { get { return this._modalidadeFrete == MelriRa.Infrastructure.Crosscutting.Enum.ModalidadeFrete.Cif ? "C" : this._modalidadeFrete == MelriRa.Infrastructure.Crosscutting.Enum.ModalidadeFrete.Fob ? "F" : string.Empty; } }
        public string ModalidadeTransporte { get; protected set; }
        /// <summary>
        /// Reads the same enum but uses different letters: Cif gives "E", Fob gives "D", and every
        /// other value falls back to "O". Unlike ModalidadeFrete, this column is therefore never
        /// empty.
        /// </summary>
        public string FretePorConta { get { return this._modalidadeFrete == MelriRa.Infrastructure.Crosscutting.Enum.ModalidadeFrete.Cif ? "E" : this._modalidadeFrete == MelriRa.Infrastructure.Crosscutting.Enum.ModalidadeFrete.Fob ? "D" : "O"; } }
        public string      Placa1        { get; protected set; }
        public string   UfPlaca1   { get; protected set; }
        public string Placa2 { get; protected set; }
        public string UfPlaca2 { get; protected set; }
        public string Placa3 { get; protected set; }
        public string UfPlaca3 { get; protected set; }
        public string RazaoSocial { get; protected set; }
        /// <summary>
        /// Depends only on the length of CnpjCpfTransportador. A 14-character value yields 1, and a
        /// value of 11 characters or fewer yields 2. Every character counts, so 11 digits written
        /// with three separators are 14 long and yield 1. A null value makes this getter throw
        /// NullReferenceException, and ObterLinha throws with it.
        /// </summary>
        public int TipoInscricao { get { return this.CnpjCpfTransportador.Length > 11 ? 1 : 2; } }
        /// <summary>
        /// Written to the line as text and also measured by TipoInscricao, so it must hold a
        /// non-null value before ObterLinha is called.
        /// </summary>
        public string CnpjCpfTransportador { get; protected set; }
        public string InscricaoEstadual { get; protected set; }
        public string Endereco { get; protected set; }
        public string Numero { get; protected set; }
        public string Bairro { get; protected set; }
        public string Complemento { get; protected set; }
        public string Cidade { get; protected set; }
        public string Uf { get; protected set; }
        public string Cep { get; protected set; }
        /// <summary>
        /// Quantity and the two weights are the only decimals in the record. ObterLinha passes 2
        /// for the quantity and 3 for each weight.
        /// </summary>
        public decimal Quantidade { get; protected set; }
        public string Especie { get; protected set; }
        public string Marca { get; protected set; }
        public string Numeracao { get; protected set; }
        public decimal PesoLiquido { get; protected set; }
        public decimal PesoBruto { get; protected set; }
        public string TipoLocalSaida { get; protected set; }
        public string CnpjLocalSaida { get; protected set; }
        public string UfLocalSaida { get; protected set; }
        public string InscricaoEstadualLocalSaida { get; protected set; }
        public string TipoLocalRecebimento { get; protected set; }
        public string CnpjLocalRecebimento { get; protected set; }
        public string UfLocalRecebimento { get; protected set; }
        public string InscricaoEstadualLocalRecebimento { get; protected set; }

        /// <summary>
        /// Starting point for Criar. The enum field takes its default value and every string is
        /// null, so TipoInscricao cannot be read until ComCnpjCpfTransportador has stored a
        /// non-null value.
        /// </summary>
        private Registro1097() { }

        /// <summary>
        /// Takes thirty-two parameters, twenty-eight of them strings. Their order must match Build
        /// one for one, because a swapped pair of string arguments still compiles and quietly moves
        /// data between columns.
        /// </summary>
        private Registro1097(ModalidadeFrete modalidadefrete, string modalidadetransporte, string placa1, string ufplaca1, string placa2, string ufplaca2, string placa3, string ufplaca3, string razaosocial, string cnpjcpftransportador, string inscricaoestadual, string endereco, string numero, string bairro, string complemento, string cidade, string uf, string cep, decimal quantidade, string especie, string marca, string numeracao, decimal pesoliquido, decimal pesobruto, string tipolocalsaida, string cnpjlocalsaida, string uflocalsaida, string inscricaoestaduallocalsaida, string tipolocalrecebimento, string cnpjlocalrecebimento, string uflocalrecebimento, string inscricaoestaduallocalrecebimento)
        {
            this._modalidadeFrete = modalidadefrete;
            this.ModalidadeTransporte = modalidadetransporte;
            this.Placa1 = placa1;
            this.UfPlaca1 = ufplaca1;
            this.Placa2 = placa2;
            this.UfPlaca2 = ufplaca2;
            this.Placa3 = placa3;
            this.UfPlaca3 = ufplaca3;
            this.RazaoSocial = razaosocial;
            this.CnpjCpfTransportador = cnpjcpftransportador;
            this.InscricaoEstadual = inscricaoestadual;
            this.Endereco = endereco;
            this.Numero = numero;
            this.Bairro = bairro;
            this.Complemento = complemento;
            this.Cidade = cidade;
            this.Uf = uf;
            this.Cep = cep;
            this.Quantidade = quantidade;
            this.Especie = especie;
            this.Marca = marca;
            this.Numeracao = numeracao;
            this.PesoLiquido = pesoliquido;
            this.PesoBruto = pesobruto;
            this.TipoLocalSaida = tipolocalsaida;
            this.CnpjLocalSaida = cnpjlocalsaida;
            this.UfLocalSaida = uflocalsaida;
            this.InscricaoEstadualLocalSaida = inscricaoestaduallocalsaida;
            this.TipoLocalRecebimento = tipolocalrecebimento;
            this.CnpjLocalRecebimento = cnpjlocalrecebimento;
            this.UfLocalRecebimento = uflocalrecebimento;
            this.InscricaoEstadualLocalRecebimento = inscricaoestaduallocalrecebimento;
        }

        public static Registro1097 Criar() { return new Registro1097(); }

        /// <summary>
        /// Passes the enum field, not the two letter properties, so both letter columns are
        /// recomputed on the copy. TipoInscricao is likewise not stored and is derived again from
        /// the copied CnpjCpfTransportador.
        /// </summary>
        protected Registro1097 Build() { return new Registro1097(this._modalidadeFrete, this.ModalidadeTransporte, this.Placa1, this.UfPlaca1, this.Placa2, this.UfPlaca2, this.Placa3, this.UfPlaca3, this.RazaoSocial, this.CnpjCpfTransportador, this.InscricaoEstadual, this.Endereco, this.Numero, this.Bairro, this.Complemento, this.Cidade, this.Uf, this.Cep, this.Quantidade, this.Especie, this.Marca, this.Numeracao, this.PesoLiquido, this.PesoBruto, this.TipoLocalSaida, this.CnpjLocalSaida, this.UfLocalSaida, this.InscricaoEstadualLocalSaida, this.TipoLocalRecebimento, this.CnpjLocalRecebimento, this.UfLocalRecebimento, this.InscricaoEstadualLocalRecebimento); }

        /// <summary>
        /// Sets the enum that drives both ModalidadeFrete and FretePorConta. Like every Com* method
        /// here, it writes to the current instance before returning the copy, so the original
        /// object changes too.
        /// </summary>
        public Registro1097 ComModalidadeFrete(ModalidadeFrete modalidadefrete) { this._modalidadeFrete = modalidadefrete;return this.Build(); }
        public Registro1097 ComModalidadeTransporte(string modalidadetransporte) { this.ModalidadeTransporte = modalidadetransporte;return this.Build(); }
        /// <summary>
        /// Each plate and its state are set by separate calls. Nothing here ties a plate to its
        /// state or requires the three slots to be filled in order, and an unset slot stays null.
        /// </summary>
        public Registro1097 ComPlaca1(string placa1) { this.Placa1 = placa1;return this.Build(); }
        public Registro1097 ComUfPlaca1(string ufplaca1) { this.UfPlaca1 = ufplaca1;return this.Build(); }
        public Registro1097 ComPlaca2(string placa2) { this.Placa2 = placa2;return this.Build(); }
        public Registro1097 ComUfPlaca2(string ufplaca2) { this.UfPlaca2 = ufplaca2;return this.Build(); }
        public Registro1097 ComPlaca3(string placa3) { this.Placa3 = placa3;return this.Build(); }
        public Registro1097 ComUfPlaca3(string ufplaca3) { this.UfPlaca3 = ufplaca3;return this.Build(); }
        public Registro1097 ComRazaoSocial(string razaosocial) { this.RazaoSocial = razaosocial;return this.Build(); }
        /// <summary>
        /// Besides its own column, this value decides the TipoInscricao column, so changing it can
        /// change two fields of the line.
        /// </summary>
        public Registro1097 ComCnpjCpfTransportador(string cnpjcpftransportador) { this.CnpjCpfTransportador = cnpjcpftransportador;return this.Build(); }
        public Registro1097 ComInscricaoEstadual(string inscricaoestadual) { this.InscricaoEstadual = inscricaoestadual;return this.Build(); }
        public Registro1097 ComEndereco(string endereco) { this.Endereco = endereco;return this.Build(); }
        public Registro1097 ComNumero(string numero) { this.Numero = numero;return this.Build(); }
        public Registro1097 ComBairro(string bairro) { this.Bairro = bairro;return this.Build(); }
        public Registro1097 ComComplemento(string complemento) { this.Complemento = complemento;return this.Build(); }
        public Registro1097 ComCidade(string cidade) { this.Cidade = cidade;return this.Build(); }
        public Registro1097 ComUf(string uf) { this.Uf = uf;return this.Build(); }
        public Registro1097 ComCep(string cep) { this.Cep = cep;return this.Build(); }
        public Registro1097 ComQuantidade(decimal quantidade) { this.Quantidade = quantidade;return this.Build(); }
        public Registro1097 ComEspecie(string especie) { this.Especie = especie;return this.Build(); }
        public Registro1097 ComMarca(string marca) { this.Marca = marca;return this.Build(); }
        public Registro1097 ComNumeracao(string numeracao) { this.Numeracao = numeracao;return this.Build(); }
        public Registro1097 ComPesoLiquido(decimal pesoliquido) { this.PesoLiquido = pesoliquido;return this.Build(); }
        public Registro1097 ComPesoBruto(decimal pesobruto) { this.PesoBruto = pesobruto;return this.Build(); }
        /// <summary>
        /// Apart from RazaoSocial, this is the only text field that ObterLinha formats with a
        /// nonzero second argument (1). The receiving location type uses 0.
        /// </summary>
        public Registro1097 ComTipoLocalSaida(string tipolocalsaida) { this.TipoLocalSaida = tipolocalsaida;return this.Build(); }
        public Registro1097 ComCnpjLocalSaida(string cnpjlocalsaida) { this.CnpjLocalSaida = cnpjlocalsaida;return this.Build(); }
        public Registro1097 ComUfLocalSaida(string uflocalsaida) { this.UfLocalSaida = uflocalsaida;return this.Build(); }
        public Registro1097 ComInscricaoEstadualLocalSaida(string inscricaoestaduallocalsaida) { this.InscricaoEstadualLocalSaida = inscricaoestaduallocalsaida;return this.Build(); }
        public Registro1097 ComTipoLocalRecebimento(string tipolocalrecebimento) { this.TipoLocalRecebimento = tipolocalrecebimento;return this.Build(); }
        public Registro1097 ComCnpjLocalRecebimento(string cnpjlocalrecebimento) { this.CnpjLocalRecebimento = cnpjlocalrecebimento;return this.Build(); }
        public Registro1097 ComUfLocalRecebimento(string uflocalrecebimento) { this.UfLocalRecebimento = uflocalrecebimento;return this.Build(); }
        public Registro1097 ComInscricaoEstadualLocalRecebimento(string inscricaoestaduallocalrecebimento) { this.InscricaoEstadualLocalRecebimento = inscricaoestaduallocalrecebimento;return this.Build(); }
        /// <summary>
        /// Writes thirty-five columns in a fixed order, from the tipo to the receiving location's
        /// state inscription, then appends the delimiter. The letter codes and TipoInscricao are
        /// computed while the line is built. RazaoSocial gets 150 and TipoLocalSaida 1 as the
        /// second argument to FormatarAlfanumerico; every other text field gets 0. The quantity
        /// uses 2, the weights 3, and TipoInscricao 0.
        /// </summary>
        public string ObterLinha() { return
            Formatos.FormatarAlfanumerico(this.Tipo, 0) + 
            Formatos.FormatarAlfanumerico(this.ModalidadeFrete, 0) + 
            Formatos.FormatarAlfanumerico(this.ModalidadeTransporte, 0) + 
            Formatos.FormatarAlfanumerico(this.FretePorConta, 0) + 
            Formatos.FormatarAlfanumerico(this.Placa1, 0) + 
            Formatos.FormatarAlfanumerico(this.UfPlaca1, 0) + 
            Formatos.FormatarAlfanumerico(this.Placa2, 0) + 
            Formatos.FormatarAlfanumerico(this.UfPlaca2, 0) + 
            Formatos.FormatarAlfanumerico(this.Placa3, 0) + 
            Formatos.FormatarAlfanumerico(this.UfPlaca3, 0) + 
            Formatos.FormatarAlfanumerico(this.RazaoSocial, 150) + 
            Formatos.FormatarNumerico(this.TipoInscricao, 0) + 
            Formatos.FormatarAlfanumerico(this.CnpjCpfTransportador, 0) +
            Formatos.FormatarAlfanumerico(this.InscricaoEstadual, 0) + 
            Formatos.FormatarAlfanumerico(this.Endereco, 0) + 
            Formatos.FormatarAlfanumerico(this.Numero, 0) + 
            Formatos.FormatarAlfanumerico(this.Bairro, 0) + 
            Formatos.FormatarAlfanumerico(this.Complemento, 0) + 
            Formatos.FormatarAlfanumerico(this.Cidade, 0) + 
            Formatos.FormatarAlfanumerico(this.Uf, 0) + 
            Formatos.FormatarAlfanumerico(this.Cep, 0) + 
            Formatos.FormatarNumerico(this.Quantidade, 2) + 
            Formatos.FormatarAlfanumerico(this.Especie, 0) + 
            Formatos.FormatarAlfanumerico(this.Marca, 0) + 
            Formatos.FormatarAlfanumerico(this.Numeracao, 0) + 
            Formatos.FormatarNumerico(this.PesoLiquido, 3) + 
            Formatos.FormatarNumerico(this.PesoBruto, 3) + 
            Formatos.FormatarAlfanumerico(this.TipoLocalSaida, 1) + 
            Formatos.FormatarAlfanumerico(this.CnpjLocalSaida, 0) + 
            Formatos.FormatarAlfanumerico(this.UfLocalSaida, 0) + 
            Formatos.FormatarAlfanumerico(this.InscricaoEstadualLocalSaida, 0) + 
            Formatos.FormatarAlfanumerico(this.TipoLocalRecebimento, 0) + 
            Formatos.FormatarAlfanumerico(this.CnpjLocalRecebimento, 0) + 
            Formatos.FormatarAlfanumerico(this.UfLocalRecebimento, 0) + 
            Formatos.FormatarAlfanumerico(this.InscricaoEstadualLocalRecebimento, 0) + 
            Formatos.Delimitador;
        }
    }
}
