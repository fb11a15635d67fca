/*
 * Holds a company's or person's registration, address, branding and add-on module data as it is
 * kept in a session. Everything is set once by the constructor, and only the MEI flag and the
 * module codes change afterwards. Several read-only properties build display text from the stored
 * fields, and IsCpf decides whether the document is labelled as CPF or CNPJ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperIEnumerable;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperString;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace Otus.Infraestrutura.Models.Sessoes
{
    public class Pessoa
    {
        public Pessoa(
            string id,
            string nome,
            bool isMatriz,
            Municipio municipio,
            string cpfCnpj,
            string ie,
            string im,
            string logradouro,
            string complemento,
            string bairro,
            string numero,
            string telefone,
            RamoAtividade ramoAtividade,
            PontoDeVenda pontoDeVenda,
            MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Sistema sistema,
            byte[] imagem,
            byte[] imagemMarcaAgua,
            Int32 transparenciaMarcaAgua,
            string responsavel,
            RegimeTributario regimeTributario,
            IEnumerable<int> modulosAdicionais,
            bool habilitadoMei,
            string cep,
            string cpfCnpjFormatado,
            string fantasia,
            bool isProdutorRural)
        {
            Id = id;
            // Nome is the only text run through a cleaning helper. Every other string is stored
            // exactly as passed in.
            Nome = RemoverCaracteresNaoImprimiveis(nome);
            IsMatriz = isMatriz;
            Municipio = municipio;
            CpfCnpj = cpfCnpj;
            Ie = ie;
            Im = im;
            Logradouro = logradouro;
            Complemento = complemento;
            Bairro = bairro;
            Numero = numero;
            Telefone = telefone;
            RamoAtividade = ramoAtividade;
            PontoDeVenda = pontoDeVenda;
            Sistema = sistema;
            Imagem = imagem;
            Responsavel = responsavel;
            RegimeTributario = regimeTributario;
            HabilitadoMei = habilitadoMei;
            // Each module code is mapped to its DescricaoDetalhada through Modulos.ObterPorCodigo,
            // and the result is materialized. The lookups therefore run once, here, and not each
            // time the property is read.
            ModulosAdicionais = modulosAdicionais.Select(x => Modulos.ObterPorCodigo(x).DescricaoDetalhada).ToListEmptyWhenNull();
            // The raw codes are kept next to their descriptions. The two sequences must stay in
            // the same order, which is why SetarCodigosModulosAdicionais replaces both of them
            // together.
            CodigosModulosAdicionais = modulosAdicionais;
            Cep = cep;
            CpfCnpjFormatado = cpfCnpjFormatado;
            Fantasia = fantasia;
            IsProdutorRural = isProdutorRural;
            ImagemMarcaAgua = imagemMarcaAgua;
            TransparenciaMarcaAgua = transparenciaMarcaAgua;
        }
        public string Id { get; protected set; }
        public string Nome { get; protected set; }
        public bool IsMatriz { get; protected set; }
        public Municipio Municipio { get; protected set; }
        public string CpfCnpj { get; protected set; }
        public string CpfCnpjFormatado { get; protected set; }
        public string Ie { get; protected set; }
        public string Im { get; protected set; }
        public string Logradouro { get; protected set; }
        public string Complemento { get; protected set; }
        public string Bairro { get; protected set; }
        public string Numero { get; protected set; }
        public string Telefone { get; protected set; }
        public RamoAtividade RamoAtividade { get; protected set; }
        public PontoDeVenda PontoDeVenda { get; protected set; }
        public MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Sistema Sistema { get; protected set; }
        public byte[] Imagem { get; protected set; }
        public byte[] ImagemMarcaAgua { get; protected set; }
        public Int32 TransparenciaMarcaAgua { get; protected set; }
        public string Responsavel { get; protected set; }
        public string ToText
        {
            get
            {
                // For example, Nome "Alfa" with IsMatriz true gives "Alfa - " plus
                // CpfCnpjFormatado plus " - Matriz". IsMatriz false ends the text with "Filial"
                // instead.
                return $"{Nome} - {CpfCnpjFormatado} - " + (IsMatriz ? "Matriz" : "Filial");
            }
        }
        public RegimeTributario RegimeTributario { get; protected set; }
        public IEnumerable<string> ModulosAdicionais { get; protected set; }
        public IEnumerable<int> CodigosModulosAdicionais { get; protected set; }
        public bool HabilitadoMei { get; protected set; }
        public void SetarHabilitadoMei(bool habilitadoMei)
        {
            HabilitadoMei = habilitadoMei;
        }
        /// <summary>
        /// Sets the codes and rebuilds the descriptions from them in the same way as the
        /// constructor, so the two properties keep matching.
        /// </summary>
        public void SetarCodigosModulosAdicionais(IEnumerable<int> codigosModulosAdicionais)
        {
            CodigosModulosAdicionais = codigosModulosAdicionais;
            ModulosAdicionais = codigosModulosAdicionais.Select(x => Modulos.ObterPorCodigo(x).DescricaoDetalhada).ToListEmptyWhenNull();
        }
        public string EnderecoToText
        {
            get
            {
                // Municipio and its Uf are dereferenced, so both must be set. The separators are
                // fixed, which means an empty Complemento or Bairro still leaves its surrounding
                // spaces in the text.
                return $@"{Logradouro}, {Numero} {Complemento} {Bairro} " +
                        $"{Municipio.Nome}-{Municipio.Uf.Sigla} {Cep}";
            }
        }
        public string Cep { get; protected set; }
        public string Fantasia { get; protected set; }
        public bool IsCpf
        {
            get
            {
                // The check counts the characters left after RemoveCaracteresAlfanumerico. Exactly
                // 11 counts as a CPF, and any other length, such as 14, does not.
                return RemoveCaracteresAlfanumerico(CpfCnpj).Length == 11;
            }
        }

        /// <summary>
        /// Somente IE de nfe
        /// </summary>
        public string DocumentoEIEToText
        {
            get
            {
                // Only the label depends on IsCpf. In both branches the value shown is
                // CpfCnpjFormatado followed by Ie.
                if (!IsCpf)
                    return $"CNPJ: {CpfCnpjFormatado} IE: {Ie}";

                return $"CPF: {CpfCnpjFormatado} IE: {Ie}";
            }
        }

        public bool IsProdutorRural { get; protected set; }
    }
}
