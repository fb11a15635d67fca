/*
 * Ficha that generates the EFD Contribuições text file by specialising FichaBaseGeradorArquivo for
 * the generator DTO, with Passo1ViewModel as its principal step and the EFD module service
 * contract. It supplies the base class with the output folder, a file name built from company and
 * period, the period bounds and a display label. The period is read from Dto, which the step view
 * models fill in through AtualizarDto. Building the ficha for a logged company whose document has
 * the length of an individual's CPF shows a warning, but construction still completes.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.IO;
using System.Windows;

namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class GeradorArquivoEfdContribuicaoFichaViewModel : FichaBaseGeradorArquivo<MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais.GeradorArquivoEfdContribuicaoDto,
                                                                                       Passo1ViewModel,
                                                                                       IGeradorArquivoEfdContribuicaoModuleService>
    {
        private readonly ISessao _sessao;
        public GeradorArquivoEfdContribuicaoFichaViewModel(IWService service,
                                                           MelriRa.Infrastructure.Crosscutting.Service.IExecutarProcessoService executarProcessoService,
                                                           ISessao sessao)
            : base(string.Empty,
                   executarProcessoService,
                   service)
        {
            _sessao = sessao;

            // The document is first passed through HelperString.RemoveCaracteresAlfanumerico, and
            // the warning fires only when 11 characters remain. It is a confirmation dialog and
            // nothing here stops the ficha from opening.
            if (HelperString.RemoveCaracteresAlfanumerico(DadosSistema.EmpresaLogada.CpfCnpj).Length == 11)
                DialogoFactory.MostrarDialogoConfirma("O arquivo EFD Contribuições deve ser gerado apenas para emitente jurídico", false, HorizontalAlignment.Center);
            
        }

        protected override string DiretorioArquivo
        {
            // Output goes to a "Fiscal" subfolder of the application's base directory rather than
            // the working directory.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal"); }
        }
        protected override string NomeArquivo
        {
            // Pattern is "EfdContribuicao_<company>_<start>_<end>.txt", with each date formatted
            // dd/MM/yyyy and then passed through HelperString.ApenasNumeros. The company name
            // comes from the selected session profile, not from DadosSistema.EmpresaLogada.
            get {return  "EfdContribuicao_"
                         +_sessao.Perfis.ItemSelecionado.Empresa.Nome + "_"
                         + HelperString.ApenasNumeros(String.Format("{0:dd/MM/yyyy}", Dto.DataInicial.Date)) +"_"
                         + HelperString.ApenasNumeros(String.Format("{0:dd/MM/yyyy}", Dto.DataFinal.Date)) +".txt"; }
        }
        protected override DateTime PeriodoInicio
        {
            get { return Dto.DataInicial; }
        }
        protected override DateTime PeriodoFim
        {
            get { return Dto.DataFinal; }
        }
        protected override String TipoArquivoCompartilhando
        {
            get { return "EFD Contribuições"; }
        }
        
        #region Implements Dispose
        /// <summary>
        /// Drops the reference to ExecutarCommand before the base class disposes the rest of the
        /// ficha.
        /// </summary>
        public override void Dispose()
        {
            ExecutarCommand = null;
            base.Dispose();
        }
        #endregion
    }
}
