/*
 * Builds the list of documents shown in a person's detail sheet from a PessoaDto. Criar adds one
 * Documento per known field, pairing the number with a TipoDocumento that sets its code, label and
 * editing view model. The foreign, legal-entity and natural-person helpers then add their own
 * entries. Finally, blank numbers are dropped and the rest are sorted by type code. Fields are
 * added without checking their values, so an empty one is simply removed by the final filter.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes
{
    public class DocumentoFactory
    {
        /// <summary>
        /// Shared by Criar and the three helpers. It lives on the instance and is never cleared, so
        /// a second Criar on the same factory also returns the entries from the first call.
        /// </summary>
        private readonly List<Documento> _documentos = new List<Documento>();

        public IEnumerable<Documento> Criar(PessoaDto pessoaDto)
        {
            _documentos.Add(new Documento(pessoaDto.Ie.Numero, new IE(), pessoaDto.Ie.Uf));
            _documentos.Add(new Documento(pessoaDto.CadastroEspecificoINSS, new CEI()));
            _documentos.Add(new Documento(pessoaDto.Rntrc, new RNTRC()));
            _documentos.Add(new Documento(pessoaDto.Cpf, new CPF()));
            ProcessarEstrangeiro(pessoaDto.Estrangeiro);
            ProcessarJuridica(pessoaDto.Juridica);
            ProcessarFisica(pessoaDto.Fisica);

            // IsNullOrWhiteSpace removes both null and blank numbers. OrderBy is stable, so equal
            // codes keep insertion order: a company CNPJ (1) comes before an accounting CNPJ (1),
            // and both come before IE (2) and CPF (5).
            return _documentos.Where(x => !string.IsNullOrWhiteSpace(x.Numero)).OrderBy(x => x.TipoDocumento.Codigo).ToList();
        }

        private void ProcessarEstrangeiro(EstrangeiroDto estrangeiro)
        {
            if (!estrangeiro.Is<EstrangeiroDtoNull>())
            {
                _documentos.Add(new Documento(estrangeiro.IdEstrangeiro, new IdEstrangeiro()));
            }
        }

        private void ProcessarJuridica(JuridicaDto juridica)
        {
            if (juridica.Is<JuridicaDtoNull>())
            {
                return;
            }

            _documentos.Add(new Documento(juridica.Cnpj, new CNPJ()));
            _documentos.Add(new Documento(juridica.Suframa, new Suframa()));
            _documentos.Add(new Documento(juridica.RegistroMunicipal, new RM()));

            // CNAE is recorded only for entities flagged as emitente; other companies never get
            // it, even when Cnae is filled.
            if (juridica.Emitente.IsEmitente)
            {
                _documentos.Add(new Documento(juridica.Emitente.Cnae, new CNAE()));
            }
        }

        private void ProcessarFisica(FisicaDto fisica)
        {
            if (fisica.Is<FisicaDtoNull>())
            {
                return;
            }
            _documentos.Add(new Documento(fisica.CarteiraTrabalhoPrevidenciaSocial, new CTPS()));
            _documentos.Add(new Documento(fisica.CartaoNacionalSaude, new CNS()));
            _documentos.Add(new Documento(fisica.NumeroInscricaoTrabalhador, new NIT()));
            _documentos.Add(new Documento(fisica.Rg.Numero, new RG(), rgDto: fisica.Rg));
            _documentos.Add(new Documento(fisica.Cnh.Numero, new CNH(), cnhDto: fisica.Cnh));
            _documentos.Add(new Documento(fisica.RegistroMunicipal, new RM()));
            _documentos.Add(new Documento(fisica.Contabilista.CnpjContabilidade, new CNPJ()));
            _documentos.Add(new Documento(fisica.Contabilista.Crc.Numero, new CRC(), fisica.Contabilista.Crc.Uf));
            _documentos.Add(new Documento(fisica.Farmaceutico.Crf.Numero, new CRF(), fisica.Farmaceutico.Crf.Uf));
            // The document type comes from the prescriber's own code; for example, code 1 gives
            // CRM, which is listed under Codigo 7.
            _documentos.Add(new Documento(fisica.Prescritor.Numero, DocumentosPrescritor.Obter(fisica.Prescritor.TipoDocumentoPrescritor.Codigo), fisica.Prescritor.Uf));
        }
    }
}
