/*
 * Builds a self-contained HTML quotation form for one supplier. Gerar serializes the quotation
 * header, the supplier's name and access token, and every item with its grid quantities into JSON,
 * then splices that JSON into the page template in place of the __DADOS__ marker. In the browser,
 * the embedded script renders one table row per item and lets the supplier fill in prices and
 * terms. It validates them and produces a response object carrying the same token and a checksum
 * over its fields. ObterCodigoFornecedor supplies the optional per-item supplier code shown under
 * each description.
 */
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Cotacoes.Services
{
    /// <summary>
    /// Template is a constant and Gerar keeps nothing between calls, so each call returns an
    /// independent page. Inside the page, rows, inputs and warnings are tied to an item only by its
    /// position i in DADOS.itens, through ids such as preco_3 or linha_3. So the order in which
    /// Gerar emits items is the row order, and montarResposta reads the inputs back in that same
    /// order to pair each answer with DADOS.itens[i].id. The checksum sorts proposals by item id
    /// before hashing, so that part does not depend on row order.
    /// </summary>
    public static class GeradorFormularioCotacaoHtml
    {
        /// <summary>
        /// parseNumero returns 0 for blank input. Only when a comma is present does it treat dots
        /// as thousand separators and the comma as the decimal mark, so '1.234,56' gives 1234.56
        /// while '12.5' stays 12.5. Text not starting with a number gives NaN, and parseInteiro
        /// turns NaN into 0. A checked item priced 0 is sent as unavailable, a negative or NaN
        /// price throws, and at least one positive price is required. fixado rounds to four
        /// decimals before both the JSON and the hash text, so both see equal values. The Múltiplo
        /// warning rounds up: 10 ordered with múltiplo 3 gives ceil(10/3)*3 = 12.
        /// </summary>
        private const string Template = @"<!DOCTYPE html>
<html lang=""pt-BR"">
<head>
<meta charset=""utf-8"">
<meta name=""viewport"" content=""width=device-width, initial-scale=1"">
<meta name=""theme-color"" content=""#14477d"">
<title>Cotação de compra</title>
<style>
  * { box-sizing: border-box; }
  body { font-family: 'Segoe UI', Arial, sans-serif; margin: 0; background: #f2f4f7; color: #222; -webkit-text-size-adjust: 100%; }
  .topo { background: #14477d; color: #fff; padding: 14px 16px; }
  .topo h1 { margin: 0; font-size: 18px; line-height: 1.3; }
  .topo p { margin: 6px 0 0 0; font-size: 13px; opacity: .92; line-height: 1.5; }
  .topo .prazo { display: inline-block; background: rgba(255,255,255,.16); border-radius: 12px; padding: 1px 9px; margin-top: 2px; }
  .conteudo { max-width: 1140px; margin: 14px auto; padding: 0 12px; }
  .cartao { background: #fff; border: 1px solid #dde3ea; border-radius: 6px; padding: 14px; margin-bottom: 14px; }

  table { border-collapse: collapse; width: 100%; font-size: 13px; }
  th, td { border: 1px solid #dde3ea; padding: 7px 8px; text-align: left; vertical-align: middle; }
  th { background: #eef2f7; font-weight: 600; position: sticky; top: 0; z-index: 1; }
  tbody tr:nth-child(even) td { background: #fbfcfd; }
  td input[type=text] { width: 100%; border: 1px solid #c6ced8; border-radius: 3px; padding: 6px; font-size: 13px; font-family: inherit; }
  td input[type=text]:focus { outline: 0; border-color: #14477d; box-shadow: 0 0 0 2px rgba(20,71,125,.15); }
  td input.invalido { border-color: #d33; background: #fff3f3; }
  .num { text-align: right; }
  .num input[type=text] { text-align: right; }
  .centro { text-align: center; }
  .centro input[type=checkbox] { width: 20px; height: 20px; cursor: pointer; margin: 0; }
  .titulo { font-weight: 600; }
  .sub { display: block; font-size: 11px; font-weight: 400; color: #6b7683; margin-top: 2px; }
  .sub.alerta { color: #b35c00; font-weight: 600; }
  .grade { display: block; font-size: 11px; font-weight: 400; color: #14477d; margin-top: 3px; line-height: 1.5; }

  .rodape-campos { display: flex; flex-wrap: wrap; gap: 14px; }
  .campo { display: flex; flex-direction: column; font-size: 13px; flex: 1 1 190px; }
  .campo label { font-weight: 600; margin-bottom: 4px; }
  .campo input, .campo select, .campo textarea { border: 1px solid #c6ced8; border-radius: 3px; padding: 7px; font-size: 13px; font-family: inherit; width: 100%; }
  .campo textarea { resize: vertical; }

  .acoes { display: flex; gap: 10px; align-items: center; flex-wrap: wrap; }
  button { background: #14477d; color: #fff; border: 0; border-radius: 4px; padding: 11px 18px; font-size: 14px; font-family: inherit; cursor: pointer; }
  button:active { opacity: .85; }
  button.secundario { background: #5a6b7d; }
  .aviso { font-size: 13px; color: #555; margin: 0; line-height: 1.55; }
  #mensagem { font-size: 13px; font-weight: 600; }
  #mensagem.ok { color: #1a7a2e; }
  #mensagem.erro { color: #c22; }
  tr.indisponivel td { background: #f7f8f9; color: #9aa4ae; }
  tr.indisponivel .titulo { text-decoration: line-through; }

  .ajuda { display: inline-flex; align-items: center; justify-content: center; width: 15px; height: 15px;
           border-radius: 50%; background: #8b98a7; color: #fff; font-size: 10px; font-weight: 700;
           cursor: help; position: relative; margin-left: 4px; vertical-align: middle; }
  .ajuda:focus { outline: 2px solid #14477d; outline-offset: 1px; }
  .ajuda::after { content: attr(data-dica); position: absolute; left: 50%; top: calc(100% + 7px);
                  transform: translateX(-50%); width: 230px; background: #2b3947; color: #fff;
                  font-size: 12px; font-weight: 400; line-height: 1.45; text-align: left; padding: 8px 10px;
                  border-radius: 5px; box-shadow: 0 3px 10px rgba(0,0,0,.22); z-index: 5; display: none; }
  .ajuda:hover::after, .ajuda:focus::after, .ajuda.aberta::after { display: block; }
  .ajuda-celula { display: none; }

  @media (max-width: 860px) {
    .conteudo { margin: 10px auto; padding: 0 8px; }
    .cartao { padding: 10px; }
    table, tbody, tr, td { display: block; width: 100%; }
    thead { display: none; }
    tr { border: 1px solid #dde3ea; border-radius: 6px; margin-bottom: 12px; overflow: hidden; }
    tbody tr:nth-child(even) td { background: transparent; }
    td { border: 0; border-bottom: 1px solid #f0f3f6; display: flex; justify-content: space-between;
         align-items: center; gap: 12px; padding: 9px 10px; text-align: left; min-height: 42px; }
    td:last-child { border-bottom: 0; }
    td::before { content: attr(data-rotulo); font-weight: 600; color: #55606d; flex: 0 0 44%; font-size: 12px; }
    td.titulo { display: block; background: #eef2f7; border-bottom: 1px solid #dde3ea; font-size: 14px; }
    td.titulo::before { content: none; }
    td.num, td.centro { text-align: left; }
    .ajuda-celula { display: inline-flex; }
    .ajuda::after { width: 200px; left: auto; right: 0; transform: none; }
    td input[type=text] { width: 52%; padding: 8px; font-size: 15px; }
    .num input[type=text] { text-align: right; }
    .acoes { flex-direction: column; align-items: stretch; }
    .acoes button { width: 100%; padding: 13px 18px; font-size: 15px; }
    .acoes #mensagem { text-align: center; }
    .campo { flex: 1 1 100%; }
    .campo input, .campo select, .campo textarea { padding: 9px; font-size: 15px; }
  }
</style>
</head>
<body>
<div class=""topo"">
  <h1 id=""cabTitulo""></h1>
  <p id=""cabSub""></p>
</div>
<div class=""conteudo"">
  <div class=""cartao"">
    <p class=""aviso"">Preencha o <b>preço unitário</b> dos itens que a sua empresa fornece e desmarque <b>Forneço</b>
    naqueles com os quais não trabalha. Ao final, use <b>Gerar arquivo de resposta</b> e devolva o arquivo,
    ou <b>Copiar resposta</b> e cole o conteúdo na mesma conversa em que recebeu este formulário.</p>
  </div>
  <div class=""cartao"">
    <table>
      <colgroup>
        <col style=""width:21%""><col style=""width:8%""><col style=""width:5%""><col style=""width:7%"">
        <col style=""width:6%""><col style=""width:11%""><col style=""width:8%""><col style=""width:8%"">
        <col style=""width:13%""><col style=""width:7%""><col style=""width:6%"">
      </colgroup>
      <thead>
        <tr>
          <th>Item</th><th>Marca</th><th>Un.</th><th class=""num"">Qtde</th>
          <th class=""centro"">Forneço <span class=""ajuda"" tabindex=""0"" data-dica=""Deixe marcado se a sua empresa fornece este item. Desmarque para deixá-lo fora da sua proposta."">?</span></th><th class=""num"">Preço unitário (R$) <span class=""ajuda"" tabindex=""0"" data-dica=""Informe o preço para o prazo de pagamento que você está oferecendo no fim do formulário. Se você cobra a mais para vender a prazo, o acréscimo já deve estar neste preço."">?</span></th><th>Marca ofertada</th>
          <th class=""num"">Qtde mínima <span class=""ajuda"" tabindex=""0"" data-dica=""Menor quantidade que você aceita vender deste item. Se for maior que a quantidade pedida, o item não entra na sua proposta."">?</span></th><th class=""num"">Múltiplo <span class=""ajuda"" tabindex=""0"" data-dica=""Preencha SOMENTE se você não fraciona a venda. O valor vai na MESMA unidade do item: se o item está em CX, o múltiplo é em caixas, não no conteúdo da caixa. Em dúvida, deixe em branco."">?</span></th><th class=""num"">Entrega (dias) <span class=""ajuda"" tabindex=""0"" data-dica=""Prazo deste item em particular, quando for diferente do prazo geral informado no fim do formulário. Deixe em branco para valer o prazo geral."">?</span></th><th>Obs.</th>
        </tr>
      </thead>
      <tbody id=""linhas""></tbody>
    </table>
  </div>
  <div class=""cartao"">
    <div class=""rodape-campos"">
      <div class=""campo""><label>Prazo de entrega (dias) <span class=""ajuda"" tabindex=""0"" data-dica=""Prazo que vale para todos os itens da proposta. Se algum item precisar de um prazo diferente, informe na coluna Entrega (dias) da lista — lá o prazo vale só para aquele item."">?</span></label><input type=""text"" id=""prazoEntrega"" value=""0"" inputmode=""numeric""></div>
      <div class=""campo""><label>Prazo de pagamento (dias) <span class=""ajuda"" tabindex=""0"" data-dica=""Em quantos dias você espera receber. O preço unitário dos itens deve ser o preço para este prazo — se você cobra a mais para vender a prazo, inclua o acréscimo no preço."">?</span></label><input type=""text"" id=""prazoPagamento"" value=""0"" inputmode=""numeric""></div>
      <div class=""campo""><label>Valor do frete (R$)</label><input type=""text"" id=""valorFrete"" value=""0"" inputmode=""decimal""></div>
      <div class=""campo""><label>Outros custos (R$) <span class=""ajuda"" tabindex=""0"" data-dica=""Custos que você vai cobrar além da mercadoria e do frete: seguro, embalagem, taxas. Informe o total da proposta — o sistema rateia entre os itens."">?</span></label><input type=""text"" id=""valorOutrosCustos"" value=""0"" inputmode=""decimal""></div>
      <div class=""campo""><label>Frete</label>
        <select id=""tipoFrete"">
          <option value=""0"">Incluso no preço</option>
          <option value=""1"">Por conta do comprador</option>
          <option value=""2"">Por conta do fornecedor</option>
        </select>
      </div>
      <div class=""campo"" style=""flex:1 1 100%""><label>Observações</label><textarea id=""observacao"" rows=""2""></textarea></div>
    </div>
  </div>
  <div class=""cartao acoes"">
    <button onclick=""baixarResposta()"">Gerar arquivo de resposta</button>
    <button class=""secundario"" onclick=""copiarResposta()"">Copiar resposta</button>
    <span id=""mensagem""></span>
  </div>
</div>
<script>
var DADOS = __DADOS__;

var ICONE_FORNECO = '<span class=""ajuda ajuda-celula"" tabindex=""0"" data-dica=""Deixe marcado se a sua empresa fornece este item. Desmarque para deixá-lo fora da sua proposta."">?</span>';
var ICONE_MINIMA = '<span class=""ajuda ajuda-celula"" tabindex=""0"" data-dica=""Menor quantidade que você aceita vender deste item. Se for maior que a quantidade pedida, o item não entra na sua proposta."">?</span>';
var ICONE_MULTIPLO = '<span class=""ajuda ajuda-celula"" tabindex=""0"" data-dica=""Preencha SOMENTE se você não fraciona a venda. O valor vai na MESMA unidade do item: se o item está em CX, o múltiplo é em caixas, não no conteúdo da caixa. Em dúvida, deixe em branco."">?</span>';
var ICONE_ENTREGA = '<span class=""ajuda ajuda-celula"" tabindex=""0"" data-dica=""Prazo deste item em particular, quando for diferente do prazo geral informado no fim do formulário. Deixe em branco para valer o prazo geral."">?</span>';
var ICONE_PRECO = '<span class=""ajuda ajuda-celula"" tabindex=""0"" data-dica=""Informe o preço para o prazo de pagamento que você está oferecendo no fim do formulário. Se você cobra a mais para vender a prazo, o acréscimo já deve estar neste preço."">?</span>';

function formatarQtde(v) { return Number(v).toLocaleString('pt-BR', {minimumFractionDigits: 2, maximumFractionDigits: 2}); }

function montarTela() {
  document.title = 'Cotação de compra ' + DADOS.numero + ' - ' + DADOS.emitente;
  document.getElementById('cabTitulo').textContent = 'Cotação de compra nº ' + DADOS.numero + ' - ' + DADOS.emitente;
  document.getElementById('cabSub').innerHTML = escapeHtml(DADOS.descricao) + '<br>Fornecedor: ' + escapeHtml(DADOS.fornecedor) +
    ' <span class=""prazo"">Responder até ' + escapeHtml(DADOS.prazoResposta) + '</span>';
  var corpo = document.getElementById('linhas');
  for (var i = 0; i < DADOS.itens.length; i++) {
    var item = DADOS.itens[i];
    var tr = document.createElement('tr');
    tr.id = 'linha_' + i;
    var codigo = item.codigoBarras || item.codigoInterno || '';
    var codigoFornecedor = item.codigoFornecedor || '';
    tr.innerHTML =
      '<td class=""titulo"" data-rotulo=""Item"">' + escapeHtml(item.descricao) +
        (codigo ? '<span class=""sub"">' + escapeHtml(codigo) + '</span>' : '') +
        (codigoFornecedor ? '<span class=""sub"">Seu c&#243;digo: ' + escapeHtml(codigoFornecedor) + '</span>' : '') +
        montarGrade(item) + '</td>' +
      '<td data-rotulo=""Marca"">' + (escapeHtml(item.marca) || '&mdash;') + '</td>' +
      '<td data-rotulo=""Unidade"">' + (escapeHtml(item.unidade) || '&mdash;') + '</td>' +
      '<td class=""num"" data-rotulo=""Quantidade"">' + formatarQtde(item.quantidade) + '</td>' +
      '<td class=""centro"" data-rotulo=""Forneço""><input type=""checkbox"" id=""disp_' + i + '"" checked onchange=""alternarLinha(' + i + ')"">' + ICONE_FORNECO + '</td>' +
      '<td class=""num"" data-rotulo=""Preço unitário (R$)""><input type=""text"" id=""preco_' + i + '"" inputmode=""decimal"" onblur=""validarPreco(' + i + ')"">' + ICONE_PRECO + '</td>' +
      '<td data-rotulo=""Marca ofertada""><input type=""text"" id=""marca_' + i + '""></td>' +
      '<td class=""num"" data-rotulo=""Qtde mínima""><input type=""text"" id=""qmin_' + i + '"" inputmode=""decimal"">' + ICONE_MINIMA + '</td>' +
      '<td class=""num"" data-rotulo=""Múltiplo""><input type=""text"" id=""mult_' + i + '"" inputmode=""decimal"" oninput=""avisarMultiplo(' + i + ')"">' + ICONE_MULTIPLO + '<span class=""sub"" id=""avisoMult_' + i + '""></span></td>' +
      '<td class=""num"" data-rotulo=""Entrega (dias)""><input type=""text"" id=""prazo_' + i + '"" inputmode=""numeric"">' + ICONE_ENTREGA + '</td>' +
      '<td data-rotulo=""Obs.""><input type=""text"" id=""obs_' + i + '""></td>';
    corpo.appendChild(tr);
  }
}

function montarGrade(item) {
  if (!item.grades || !item.grades.length) return '';
  var partes = [];
  for (var i = 0; i < item.grades.length; i++) {
    var g = item.grades[i];
    if (g.quantidade <= 0) continue;
    partes.push(escapeHtml((g.linha + ' ' + g.coluna).trim()) + ': ' + formatarQtde(g.quantidade));
  }
  if (!partes.length) return '';
  return '<span class=""grade"">Grade &mdash; ' + partes.join(' &middot; ') + '</span>';
}

function escapeHtml(s) {
  return String(s == null ? '' : s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/""/g, '&quot;');
}

function alternarLinha(i) {
  var ativo = document.getElementById('disp_' + i).checked;
  document.getElementById('linha_' + i).className = ativo ? '' : 'indisponivel';
  var campos = ['preco_', 'marca_', 'qmin_', 'mult_', 'prazo_', 'obs_'];
  for (var c = 0; c < campos.length; c++) document.getElementById(campos[c] + i).disabled = !ativo;
}

function parseNumero(texto) {
  var s = String(texto == null ? '' : texto).trim();
  if (s === '') return 0;
  if (s.indexOf(',') >= 0) s = s.split('.').join('').split(',').join('.');
  var n = parseFloat(s);
  return isNaN(n) ? NaN : n;
}

function parseInteiro(texto) {
  var n = parseInt(String(texto == null ? '' : texto).trim(), 10);
  return isNaN(n) ? 0 : n;
}

function avisarMultiplo(i) {
  var aviso = document.getElementById('avisoMult_' + i);
  var multiplo = parseNumero(document.getElementById('mult_' + i).value);
  var pedida = Number(DADOS.itens[i].quantidade);
  var unidade = DADOS.itens[i].unidade || '';
  aviso.className = 'sub';
  aviso.textContent = '';
  if (isNaN(multiplo) || multiplo <= 0 || pedida <= 0) return;
  var ajustada = Math.ceil(pedida / multiplo) * multiplo;
  if (ajustada === pedida) return;
  aviso.className = 'sub alerta';
  var un = unidade ? ' ' + unidade : '';
  aviso.textContent = 'a quantidade passa de ' + formatarQtde(pedida) + un + ' para ' + formatarQtde(ajustada) + un;
}

function validarPreco(i) {
  var campo = document.getElementById('preco_' + i);
  var n = parseNumero(campo.value);
  campo.className = (campo.value.trim() !== '' && (isNaN(n) || n < 0)) ? 'invalido' : '';
}

function utf8Bytes(texto) {
  var bytes = [];
  for (var i = 0; i < texto.length; i++) {
    var c = texto.charCodeAt(i);
    if (c >= 0xD800 && c <= 0xDBFF && i + 1 < texto.length) {
      var c2 = texto.charCodeAt(i + 1);
      if (c2 >= 0xDC00 && c2 <= 0xDFFF) { c = 0x10000 + ((c - 0xD800) << 10) + (c2 - 0xDC00); i++; }
    }
    if (c < 0x80) bytes.push(c);
    else if (c < 0x800) { bytes.push(0xC0 | (c >> 6), 0x80 | (c & 0x3F)); }
    else if (c < 0x10000) { bytes.push(0xE0 | (c >> 12), 0x80 | ((c >> 6) & 0x3F), 0x80 | (c & 0x3F)); }
    else { bytes.push(0xF0 | (c >> 18), 0x80 | ((c >> 12) & 0x3F), 0x80 | ((c >> 6) & 0x3F), 0x80 | (c & 0x3F)); }
  }
  return bytes;
}

function fnv1a32(texto) {
  var hash = 0x811C9DC5;
  var bytes = utf8Bytes(texto);
  for (var i = 0; i < bytes.length; i++) {
    hash = hash ^ bytes[i];
    hash = Math.imul(hash, 16777619) >>> 0;
  }
  var hex = hash.toString(16);
  while (hex.length < 8) hex = '0' + hex;
  return hex;
}

function fixado(n) { return Number(n).toFixed(4); }

function montarResposta() {
  var propostas = [];
  var algumPrecoValido = false;
  for (var i = 0; i < DADOS.itens.length; i++) {
    var disponivel = document.getElementById('disp_' + i).checked;
    var preco = disponivel ? parseNumero(document.getElementById('preco_' + i).value) : 0;
    if (disponivel) {
      if (isNaN(preco) || preco < 0) throw new Error('O preço do item ""' + DADOS.itens[i].descricao + '"" é inválido.');
      if (preco === 0) disponivel = false;
      else algumPrecoValido = true;
    }
    propostas.push({
      item: DADOS.itens[i].id,
      disponivel: disponivel,
      preco: disponivel ? parseFloat(fixado(preco)) : 0,
      marca: disponivel ? document.getElementById('marca_' + i).value.trim() : '',
      qtdeMinima: disponivel ? parseFloat(fixado(parseNumero(document.getElementById('qmin_' + i).value) || 0)) : 0,
      multiplo: disponivel ? parseFloat(fixado(parseNumero(document.getElementById('mult_' + i).value) || 0)) : 0,
      prazoDias: disponivel ? parseInteiro(document.getElementById('prazo_' + i).value) : 0,
      obs: disponivel ? document.getElementById('obs_' + i).value.trim() : ''
    });
  }
  if (!algumPrecoValido) throw new Error('Informe o preço de ao menos um item, ou avise o comprador de que não fornecerá nenhum.');

  var valorFrete = parseNumero(document.getElementById('valorFrete').value);
  if (isNaN(valorFrete) || valorFrete < 0) throw new Error('O valor do frete é inválido.');

  var valorOutrosCustos = parseNumero(document.getElementById('valorOutrosCustos').value);
  if (isNaN(valorOutrosCustos) || valorOutrosCustos < 0) throw new Error('O valor de outros custos é inválido.');

  var resposta = {
    versao: DADOS.versao,
    tipo: DADOS.tipo,
    token: DADOS.token,
    cotacao: DADOS.numero,
    fornecedor: DADOS.fornecedor,
    prazoEntregaDias: parseInteiro(document.getElementById('prazoEntrega').value),
    condicaoPagamentoDias: parseInteiro(document.getElementById('prazoPagamento').value),
    valorFrete: parseFloat(fixado(valorFrete)),
    tipoFrete: parseInteiro(document.getElementById('tipoFrete').value),
    valorOutrosCustos: parseFloat(fixado(valorOutrosCustos)),
    observacao: document.getElementById('observacao').value.trim(),
    propostas: propostas
  };
  resposta.hash = calcularHash(resposta);
  return resposta;
}

function calcularHash(r) {
  var texto = r.token + '|' + r.prazoEntregaDias + '|' + r.condicaoPagamentoDias + '|' + fixado(r.valorFrete) + '|' + r.tipoFrete + '|' + fixado(r.valorOutrosCustos) + '|' + (r.observacao || '');
  var ordenadas = r.propostas.slice().sort(function (a, b) { return a.item < b.item ? -1 : (a.item > b.item ? 1 : 0); });
  for (var i = 0; i < ordenadas.length; i++) {
    var p = ordenadas[i];
    texto += '|' + p.item + ';' + (p.disponivel ? '1' : '0') + ';' + fixado(p.preco) + ';' + (p.marca || '') + ';' +
             fixado(p.qtdeMinima) + ';' + fixado(p.multiplo) + ';' + p.prazoDias + ';' + (p.obs || '');
  }
  return fnv1a32(texto);
}

function mostrarMensagem(texto, ok) {
  var m = document.getElementById('mensagem');
  m.textContent = texto;
  m.className = ok ? 'ok' : 'erro';
}

function baixarResposta() {
  try {
    var resposta = montarResposta();
    var json = JSON.stringify(resposta);
    var blob = new Blob([json], { type: 'application/json;charset=utf-8' });
    var link = document.createElement('a');
    link.href = URL.createObjectURL(blob);
    link.download = 'resposta-cotacao-' + DADOS.numero + '.json';
    document.body.appendChild(link);
    link.click();
    document.body.removeChild(link);
    mostrarMensagem('Arquivo gerado. Devolva-o respondendo a mensagem que você recebeu.', true);
  } catch (e) { mostrarMensagem(e.message, false); }
}

function copiarResposta() {
  try {
    var resposta = montarResposta();
    var json = JSON.stringify(resposta);
    var base64 = btoa(unescape(encodeURIComponent(json)));
    if (navigator.clipboard && navigator.clipboard.writeText) {
      navigator.clipboard.writeText(base64).then(function () {
        mostrarMensagem('Resposta copiada. Cole o conteúdo na resposta ao comprador.', true);
      }, function () { copiarPorArea(base64); });
      return;
    }
    copiarPorArea(base64);
  } catch (e) { mostrarMensagem(e.message, false); }
}

function copiarPorArea(texto) {
  var area = document.createElement('textarea');
  area.value = texto;
  area.setAttribute('readonly', '');
  area.style.position = 'fixed';
  area.style.top = '0';
  area.style.left = '0';
  area.style.opacity = '0';
  document.body.appendChild(area);
  area.select();
  area.setSelectionRange(0, texto.length);
  var ok = false;
  try { ok = document.execCommand('copy'); } catch (e) { ok = false; }
  document.body.removeChild(area);
  mostrarMensagem(ok ? 'Resposta copiada. Cole o conteúdo na resposta ao comprador.'
                     : 'Não foi possível copiar automaticamente. Use Gerar arquivo de resposta.', ok);
}

function ligarAjudas() {
  document.addEventListener('click', function (e) {
    var alvo = e.target;
    while (alvo && alvo !== document.body && !(alvo.className && String(alvo.className).indexOf('ajuda') >= 0)) alvo = alvo.parentNode;
    if (alvo === document.body) alvo = null;
    var abertos = document.querySelectorAll('.ajuda.aberta');
    for (var i = 0; i < abertos.length; i++) if (abertos[i] !== alvo) abertos[i].className = abertos[i].className.replace(' aberta', '');
    if (alvo && String(alvo.className).indexOf('aberta') < 0) alvo.className += ' aberta';
  });
}

montarTela();
ligarAjudas();
</script>
</body>
</html>";

        /// <summary>
        /// Returns the complete HTML document as one string. cotacao, participante and
        /// participante.Fornecedor are dereferenced without checks, so a null among them raises
        /// NullReferenceException. Only TokenAcesso may be null, in which case the token becomes an
        /// empty string. The page echoes token, versao and tipo unchanged into its response and
        /// puts the token first in the checksum text. The response leaves the page as a Blob
        /// download named resposta-cotacao-&lt;numero&gt;.json, or as Base64 of the UTF-8 JSON
        /// copied through navigator.clipboard. If that is absent or rejects, a hidden read-only
        /// textarea with execCommand('copy') is tried, and failure points the supplier to the file.
        /// </summary>
        public static string Gerar(CotacaoDto cotacao, ParticipanteCotacaoDto participante, string nomeEmitente, IDictionary<string, string> codigosFornecedor = null)
        {
            var dados = JsonConvert.SerializeObject(new
            {
                versao = 2,
                tipo = "resposta-cotacao-zenrizo",
                numero = cotacao.Numero,
                descricao = cotacao.Descricao,
                emitente = nomeEmitente,
                fornecedor = participante.Fornecedor.Nome,
                prazoResposta = cotacao.DataLimiteResposta.ToString("dd/MM/yyyy"),
                token = participante.TokenAcesso == null ? string.Empty : participante.TokenAcesso.Valor,
                itens = HelperIEnumerable.ToListEmptyWhenNull(cotacao.Itens).Select(x => new
                {
                    id = x.Id,
                    descricao = x.Descricao,
                    marca = x.Marca,
                    unidade = x.UnidadeMedida,
                    quantidade = x.Quantidade,
                    codigoBarras = x.CodigoBarras,
                    codigoInterno = x.CodigoInterno,
                    codigoFornecedor = ObterCodigoFornecedor(codigosFornecedor, x.Id),
                    grades = HelperIEnumerable.ToListEmptyWhenNull(x.Grades).Select(g => new
                    {
                        linha = g.Linha,
                        coluna = g.Coluna,
                        quantidade = g.Quantidade
                    }).ToList()
                }).ToList()
            }, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
            // String.Replace substitutes every occurrence, and the template holds the marker once,
            // as the right side of 'var DADOS ='. The result is valid script because serialized
            // JSON is also a JavaScript object literal. Replace makes a single pass, so marker
            // text that happens to appear inside the data is not substituted again. The template's
            // doubled quotes are only C# verbatim-string syntax; at run time they are ordinary
            // double quotes. In the page, each item's sub-line shows codigoBarras, or
            // codigoInterno when the barcode is empty.
            return Template.Replace("__DADOS__", dados);
        }

        /// <summary>
        /// Looks up the supplier's own code for an item by the item's Id. The page prints it as an
        /// extra sub-line, 'Seu código: …', below the barcode or internal code. An empty result
        /// suppresses that line because the script tests the value for truthiness.
        /// </summary>
        private static string ObterCodigoFornecedor(IDictionary<string, string> codigosFornecedor, string itemReferencia)
        {
            // Receives the TryGetValue result; it is only read on the path where the lookup
            // succeeded.
            string codigo;
            // The checks run left to right and stop at the first true one. A null dictionary means
            // no codes were supplied. A null item Id is rejected before TryGetValue because the
            // standard Dictionary<string,string> throws ArgumentNullException for a null key. A
            // dictionary cannot hold duplicate keys, so each Id maps to at most one code, and
            // lookups follow the comparer the dictionary was built with.
            if (codigosFornecedor == null || itemReferencia == null || !codigosFornecedor.TryGetValue(itemReferencia, out codigo))
            {
                // Returns an empty string rather than null, so Json.NET writes "" for
                // codigoFornecedor; the script treats both the same and prints no supplier-code
                // line.
                return string.Empty;
            }
            // The stored value is returned as is, without trimming. A null value reaches the page
            // and prints nothing, while a whitespace-only code is truthy in JavaScript and prints
            // a 'Seu código:' line with nothing visible after it.
            return codigo;
        }
    }
}
