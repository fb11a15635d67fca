/*
 * Describes one product row: identifiers, barcode, description, dates, user name, a CodigoIMendes
 * string, flags, Grupo, SaneamentoGradeGrupo, TipoItem, Ncm, sales totals and ClassificacaoAbc.
 * Strings start empty, Grupo starts as a new instance and SaneamentoGradeGrupo starts as a
 * SaneamentoGradeGrupoDtoNull, and every setter rejects null. ConsultaIMendesDto.Produtos carries
 * a collection of these objects.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto
{
    public class ConsultaProdutoIMendesDto
    {
        private string _idProdutoEmpresa = string.Empty;
        private string _codigoInterno = string.Empty;
        private string _codigoBarras = string.Empty;
        private string _descricao = string.Empty;
        private string _nomeUsuario = string.Empty;

        public string IdProdutoEmpresa
        {
            get => _idProdutoEmpresa;
            set => _idProdutoEmpresa = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string CodigoInterno
        {
            get => _codigoInterno;
            set => _codigoInterno = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string CodigoBarras
        {
            get => _codigoBarras;
            set => _codigoBarras = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string Descricao
        {
            get => _descricao;
            set => _descricao = value ?? throw new ArgumentNullException(nameof(value));
        }

        public DateTime DataInclusao { get; set; } = DateTime.MinValue;

        public DateTime DataUltimaConsultaTributaria { get; set; } = DateTime.MinValue;

        public string NomeUsuario
        {
            get => _nomeUsuario;
            set => _nomeUsuario = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string _codigoIMendes = string.Empty;

        public string CodigoIMendes
        {
            get => _codigoIMendes;
            set => _codigoIMendes = value ?? throw new ArgumentNullException(nameof(value));
        }

        public bool Refeicao { get; set; }
        public bool CodigoBarrasArtificial { get; set; }
        /// <summary>
        /// Starts as a new Grupo, so the Grupo property is non-null from construction. The field
        /// has no access modifier, so it is private by C# default.
        /// </summary>
        Grupo _grupo = new Grupo();

        public Grupo Grupo
        {
            get => _grupo;
            set => _grupo = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Starts as a SaneamentoGradeGrupoDtoNull instance instead of null, so callers can use
        /// SaneamentoGradeGrupo without a null check. Because the setter also refuses null, the
        /// property always holds some SaneamentoGradeGrupoDto.
        /// </summary>
        SaneamentoGradeGrupoDto _saneamentoGradeGrupo = new SaneamentoGradeGrupoDtoNull();

        public SaneamentoGradeGrupoDto SaneamentoGradeGrupo
        {
            get => _saneamentoGradeGrupo;
            set => _saneamentoGradeGrupo = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Unlike the other reference fields, this one has no initializer. TipoItem therefore
        /// returns null until it is first assigned, even though the setter itself rejects null.
        /// </summary>
        private TipoItemDto _tipoItem;

        public TipoItemDto TipoItem
        {
            get => _tipoItem;
            set => _tipoItem = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string _ncm = string.Empty;

        public string Ncm
        {
            get => _ncm;
            set => _ncm = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Both totals default to 0 and sit next to ClassificacaoAbc, which starts as an empty
        /// string.
        /// </summary>
        public decimal QuantidadeVendida { get; set; }
        public decimal ValorVendido { get; set; }
        private string _classificacaoAbc = string.Empty;

        public string ClassificacaoAbc
        {
            get => _classificacaoAbc;
            set => _classificacaoAbc = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Joins CodigoBarras and Descricao with one space, so "789000" and "Arroz" give "789000
        /// Arroz". When both are still empty, the result is a single space.
        /// </summary>
        public override string ToString() => $"{CodigoBarras} {Descricao}";
    }
}
